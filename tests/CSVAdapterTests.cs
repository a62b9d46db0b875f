/*
 * Checks CSVTableAdapter with xUnit tests covering import into a caller's typed table and into new
 * all-string tables, export to string and file, quoting, header rows, caller hooks, empty-cell
 * defaults and error codes. Each test builds its table with NewTable or lets the adapter create
 * one, runs one public call, and compares cell values, column names or the exact output text.
 * Error tests go through AssertError, which checks the exception code and the row and column index
 * it reports; tests expect -1 where an error concerns no single row or column. Temp files are
 * created and deleted inside the test that uses them.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace CyriRex.Tools.CSVAdapter.Tests
{
    /// <summary>
    /// Tests of the adapter's jobs through its public calls, then of the rules and error paths they rest on
    /// </summary>
    public class CSVAdapterTests
    {
        //a typed table as a caller builds it
        private static DataTable NewTable()
        {
            // The four column types are the ones the tests expect the adapter to parse and format,
            // and their order fixes the column indexes 0 to 3 that the error tests expect.
            DataTable table = new DataTable();
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Amount", typeof(int));
            table.Columns.Add("Price", typeof(double));
            table.Columns.Add("Day", typeof(DateTime));
            return table;
        }

        //checks the code, the cell and that the message comes from the resources
        private static void AssertError(CSVAdapterExceptionCodes Code, int RowIndex, int ColumnIndex, Action Job)
        {
            // Assert.Throws passes only when Job throws exactly CSVAdapterException, not a
            // subclass of it.
            CSVAdapterException ex = Assert.Throws<CSVAdapterException>(Job);
            // Comparing one tuple makes a failure show all three values together.
            Assert.Equal((Code, RowIndex, ColumnIndex), (ex.ExceptionCode, ex.RowIndex, ex.ColumnIndex));
            Assert.NotEmpty(ex.Message);
            // An exception built without message text names its own type in the default message,
            // so this check fails if no resource text was found.
            Assert.DoesNotContain(nameof(CSVAdapterException), ex.Message);
        }

        // --- import into a typed table ---

        [Fact]
        public void ImportsTypedTableFromFileAndString()
        {
            // The first cell is quoted because it holds the delimiter and a non-ASCII letter, and
            // the first line is skipped as the default single header row.
            string csv = "Name;Amount;Price;Day\n\"Müller; Sohn\";12;1.5;20240102\n";
            string fileName = Path.GetTempFileName();
            CSVTableAdapter adapter = new CSVTableAdapter();

            // Without an encoding argument WriteAllText writes UTF-8, which FromFile without an
            // encoding must read back the same.
            File.WriteAllText(fileName, csv);
            DataTable fromFile = NewTable();
            adapter.FromFile(ref fromFile, fileName);
            // Rewritten in Latin1, ü is a single byte, so reading it back needs the matching
            // encoding argument.
            File.WriteAllText(fileName, csv, Encoding.Latin1);
            DataTable fromLatin1 = NewTable();
            adapter.FromFile(ref fromLatin1, fileName, Encoding.Latin1);
            File.Delete(fileName);
            DataTable fromString = NewTable();
            adapter.FromString(ref fromString, csv);

            // ItemArray must hold typed values (int 12, double 1.5, DateTime), not the strings
            // that were read.
            foreach (DataTable t in new[] { fromFile, fromLatin1, fromString })
                Assert.Equal(new object[] { "Müller; Sohn", 12, 1.5, new DateTime(2024, 1, 2) }, t.Rows[0].ItemArray);
        }

        [Fact]
        public void ImportsWithDelimiterDateFormatAndNumberFormat()
        {
            // Argument 0 means no header row, so the only line is data; the tab, day-first date
            // and comma decimal separator replace the defaults.
            CSVTableAdapter adapter = new CSVTableAdapter(0)
            {
                Delimiter = "\t",
                DateFormat = "dd.MM.yyyy",
                NumberFormat = new NumberFormatInfo { NumberDecimalSeparator = ",", NumberGroupSeparator = "." }
            };
            DataTable table = NewTable();
            // 2,25 reads as 2.25 through NumberDecimalSeparator, and 31.12.2023 matches
            // dd.MM.yyyy.
            adapter.FromString(ref table, "a\t-3\t2,25\t31.12.2023");

            Assert.Equal(new object[] { "a", -3, 2.25, new DateTime(2023, 12, 31) }, table.Rows[0].ItemArray);
        }

        [Fact]
        public void StringImportsSplitOnCRLFLFAndCR()
        {
            // The text mixes CRLF, LF and a bare CR; each must end exactly one line, so CRLF
            // yields no extra empty row and exactly x, y and z are read.
            string csv = "Name;Amount;Price;Day\r\nx;1;1;20240101\ny;2;2;20240102\rz;3;3;20240103\r\n";
            DataTable table = NewTable();
            new CSVTableAdapter().FromString(ref table, csv);
            // The raw import of the same text keeps the Day cells as the strings read and takes
            // its column names from the header.
            DataTable raw = new CSVTableAdapter().FromStringRaw(csv);

            Assert.Equal(new object[] { "x", "y", "z" }, table.Rows.Cast<DataRow>().Select(r => r["Name"]));
            Assert.Equal(new object[] { "20240101", "20240102", "20240103" }, raw.Rows.Cast<DataRow>().Select(r => r["Day"]));
        }

        // --- import into a new all-string table ---

        [Fact]
        public void ImportsRawTablesWithAndWithoutHeader()
        {
            string fileName = Path.GetTempFileName();
            File.WriteAllText(fileName, "Id;Text\n1;one\n");
            DataTable named = new CSVTableAdapter().FromFileRaw(fileName);
            File.Delete(fileName);
            // With no header row, column names are generated as Column1, Column2, and so on.
            DataTable anonym = new CSVTableAdapter(0).FromStringRaw("1;one\n2;two");

            Assert.Equal(new[] { "Id", "Text" }, named.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(new object[] { "1", "one" }, named.Rows[0].ItemArray);
            Assert.Equal(new[] { "Column1", "Column2" }, anonym.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(new object[] { "2", "two" }, anonym.Rows[1].ItemArray);
        }

        // --- export ---

        [Fact]
        public void ExportsTableToStringAndFile()
        {
            DataTable table = NewTable();
            // The header line is expected to show Caption, not ColumnName.
            table.Columns["Name"].Caption = "Full Name";
            // A cell holding a quote or the delimiter is written quoted with its inner quotes
            // doubled; the newline cell below is quoted too, while plain cells stay bare.
            table.Rows.Add("Müller \"M\"; Sohn", 7, 0.5, new DateTime(2024, 3, 4));
            table.Rows.Add("two\nlines", 1, 1, new DateTime(2024, 3, 5));
            CSVTableAdapter adapter = new CSVTableAdapter();
            // Lines end with Environment.NewLine, but a newline inside a quoted cell stays the \n
            // it was given.
            string nl = Environment.NewLine;
            string expected = "Full Name;Amount;Price;Day" + nl + "\"Müller \"\"M\"\"; Sohn\";7;0.5;20240304" + nl + "\"two\nlines\";1;1;20240305" + nl;
            string fileName = Path.GetTempFileName();

            Assert.Equal(expected, adapter.ToString(table));
            adapter.ToFile(table, fileName);
            Assert.Equal(expected, File.ReadAllText(fileName));
            // Writing again to the same file must replace its content, since the Latin1 read has
            // to equal the same text.
            adapter.ToFile(table, fileName, Encoding.Latin1);
            Assert.Equal(expected, File.ReadAllText(fileName, Encoding.Latin1));
            File.Delete(fileName);
        }

        /// <summary>
        /// HeaderRows 0 writes only the data line, 3 adds three header lines for 4 lines in all,
        /// and -1 gives one line like 0; each time the same adapter reads back exactly the one row.
        /// </summary>
        [Theory]
        [InlineData(0, 1)]
        [InlineData(3, 4)]
        [InlineData(-1, 1)]
        public void HeaderRowsAreWrittenAndReadBack(int HeaderRows, int ExpectedLines)
        {
            DataTable table = NewTable();
            table.Rows.Add("x", 1, 2.5, new DateTime(2024, 1, 2));
            CSVTableAdapter adapter = new CSVTableAdapter(HeaderRows);
            string csv = adapter.ToString(table);
            // Clone copies the columns without the rows, so copy starts empty with the same types.
            DataTable copy = table.Clone();
            adapter.FromString(ref copy, csv);

            // Dropping empty pieces keeps the trailing newline from counting as a line.
            Assert.Equal(ExpectedLines, csv.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries).Length);
            Assert.Equal(table.Rows[0].ItemArray, copy.Rows.Cast<DataRow>().Single().ItemArray);
            // The raw import skips the same number of leading lines, leaving one data row.
            Assert.Equal(1, adapter.FromStringRaw(csv).Rows.Count);
        }

        // --- quoting rules of a line ---

        [Theory]
        [InlineData(";", "\"a;b\";\"say \"\"hi\"\"\";x", new[] { "a;b", "say \"hi\"", "x" })]
        [InlineData(";", "\"a;b\";1;", new[] { "a;b", "1", "" })]
        [InlineData(";", "\";x\";y", new[] { ";x", "y" })]
        [InlineData(";", "\"say \"\"hi\"\"\"", new[] { "say \"hi\"" })]
        [InlineData("||", "\"a||b\"||c", new[] { "a||b", "c" })]
        public void QuotedCellsAreSplitAndUnescaped(string Delimiter, string Line, string[] Cells)
        {
            // The cases cover quotes hiding the delimiter, doubled quotes inside a cell, a
            // trailing delimiter giving an empty last cell, a quoted cell starting with the
            // delimiter, and a two-character delimiter inside quotes.
            DataTable table = new CSVTableAdapter(0) { Delimiter = Delimiter }.FromStringRaw(Line);

            Assert.Equal(Cells, table.Rows[0].ItemArray);
        }

        // --- caller hooks ---

        [Fact]
        public void EventsOverrideParsingAndFormating()
        {
            // Handlers run for each cell; setting the ref argument replaces the adapter's own
            // result, and leaving it alone keeps the normal parse or format, as 5 and the other
            // columns show.
            CSVTableAdapter adapter = new CSVTableAdapter(0);
            adapter.OnValueParsing += (string Value, int RowIndex, int ColumnIndex, DataTable Table, ref object ParsedValue) =>
            {
                if (Value == "many")
                    ParsedValue = 1000;
            };
            adapter.OnValueFormating += (object Value, int RowIndex, int ColumnIndex, DataTable Table, ref string FormatedValue) =>
            {
                // With no header, RowIndex counts data rows from 0, giving row0 and row1.
                if (ColumnIndex == 0)
                    FormatedValue = "row" + RowIndex;
            };
            DataTable table = NewTable();
            adapter.FromString(ref table, "a;many;1;20240101\nb;5;1;20240101");

            Assert.Equal(new object[] { 1000, 5 }, table.Rows.Cast<DataRow>().Select(r => r["Amount"]));
            string nl = Environment.NewLine;
            Assert.Equal("row0;1000;1;20240101" + nl + "row1;5;1;20240101" + nl, adapter.ToString(table));
        }

        // --- empty cells ---

        [Fact]
        public void EmptyCellsGetDBNullOrTheDefaults()
        {
            DataTable nulls = NewTable();
            new CSVTableAdapter(0) { AllowDBNull = true }.FromString(ref nulls, ";;;");
            DataTable defaults = NewTable();
            new CSVTableAdapter(0) { EmptyStringValue = "-", EmptyIntValue = -1, EmptyDoubleValue = 0.5, EmptyDateTimeValue = new DateTime(2000, 1, 1) }
                .FromString(ref defaults, ";;;");

            // With AllowDBNull every empty cell becomes DBNull whatever its type; otherwise each
            // type takes its own Empty...Value setting.
            Assert.All(nulls.Rows[0].ItemArray, v => Assert.Equal(DBNull.Value, v));
            Assert.Equal(new object[] { "-", -1, 0.5, new DateTime(2000, 1, 1) }, defaults.Rows[0].ItemArray);
        }

        // --- errors ---

        [Fact]
        public void TablesWithoutColumnsOrWithUnsupportedTypesAreRejected()
        {
            CSVTableAdapter adapter = new CSVTableAdapter();
            DataTable empty = new DataTable();
            DataTable unsupported = NewTable();
            unsupported.Columns.Add("Flag", typeof(bool));

            // A table with no columns is rejected with both indexes -1.
            AssertError(CSVAdapterExceptionCodes.ec_EmptyTable, -1, -1, () => adapter.FromString(ref empty, "a"));
            // The bool column is the fifth, index 4, and export rejects it with no row index.
            AssertError(CSVAdapterExceptionCodes.ec_UnsupportedColumnType, -1, 4, () => adapter.ToString(unsupported));
        }

        [Fact]
        public void WrongCellCountsAreRejectedAndLeaveNoRows()
        {
            CSVTableAdapter adapter = new CSVTableAdapter();
            DataTable table = NewTable();

            // The header line is checked too: two names against four columns fails with row -1.
            AssertError(CSVAdapterExceptionCodes.ec_InvalidColumnCount, -1, -1, () => adapter.FromString(ref table, "Name;Amount"));
            // The short third line is data row 1, and the table must be left with no rows even
            // though the row before it was valid.
            AssertError(CSVAdapterExceptionCodes.ec_InvalidColumnCount, 1, -1, () => adapter.FromString(ref table, "N;A;P;D\na;1;1;20240101\nb;2;2"));
            Assert.Equal(0, table.Rows.Count);
            // The raw import takes its column count from the header, so a three-cell line at data
            // row 0 fails.
            AssertError(CSVAdapterExceptionCodes.ec_InvalidColumnCount, 0, -1, () => adapter.FromStringRaw("A;B\n1;2;3"));
        }

        [Theory]
        [InlineData("a;x;1;20240101", 1)]
        [InlineData("a;1;x;20240101", 2)]
        [InlineData("a;1;1;2024-01-01", 3)]
        public void BadValuesAreRejectedWithTheirCell(string Line, int ColumnIndex)
        {
            DataTable table = NewTable();

            // Each case spoils one cell of data row 1 (x as int, x as double, a date not in
            // yyyyMMdd), and the error must name row 1 and that cell's column.
            AssertError(CSVAdapterExceptionCodes.ec_InvalidValueFormat, 1, ColumnIndex, () => new CSVTableAdapter(0).FromString(ref table, "a;1;1;20240101\n" + Line));
        }
    }
}
