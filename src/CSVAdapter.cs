using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace CyriRex.Tools.CSVAdapter
{
    /// <summary>
    /// Helper Exception for capsulating error codes, and cell infos
    /// </summary>
    public class CSVAdapterException : Exception
    {
        /// <summary>
        /// returns the Code of the Error occured
        /// </summary>
        public CSVAdapterExceptionCodes ExceptionCode { get;private set; }

        /// <summary>
        /// Returns the Row Index where the Error occured, may be -1 if no explicit row can be mapped
        /// </summary>
        public int RowIndex { get; private set; }

        /// <summary>
        /// Returns the Column Index where the Error occured, may be -1 if no explicit column can be mapped
        /// </summary>
        public int ColumnIndex { get; private set; }

        /// <summary>
        /// internal constructor, not for external use
        /// </summary>
        /// <param name="Code"></param>
        /// <param name="Message"></param>
        /// <param name="RowIndex"></param>
        /// <param name="ColumnIndex"></param>
        public CSVAdapterException(CSVAdapterExceptionCodes Code, string Message, int RowIndex = -1, int ColumnIndex = -1) : base(Message)
        {
            this.ExceptionCode = Code;
            this.RowIndex = RowIndex;
            this.ColumnIndex = ColumnIndex;
        }
    }

    /// <summary>
    /// CSV Adapter for importing and exporting from or to .net System.Data.DataTable
    /// </summary>
    public class CSVTableAdapter
    {
        private const string QUOUTE = "\"";
        private const string ESCAPED_QUOUTE = "\"\"";

        /// <summary>
        /// This event is called while an value is parsed from csv value
        /// if the event returns null, the adapter will takes care for parsing the value,
        /// else the returned parsed value is taken
        /// </summary>
        public event ValueParseHandler OnValueParsing;

        /// <summary>
        /// this event is called while a value is formated to csv, if the event writes a formated value
        /// the adapter will not automatically take care for formating the value,
        /// if the formated value stays null, the adapter formats the value itself
        /// </summary>
        public event ValueFormatHandler OnValueFormating;

        /// <summary>
        /// Returns the default empty value to use for integer values
        /// </summary>
        public long EmptyIntValue { get; set; }
        /// <summary>
        /// Returns the default empty value to use for double values
        /// </summary>
        public double EmptyDoubleValue { get; set; }
        
        /// <summary>
        /// Defines wether the Null value should be allowed instead of the EmptyValues
        /// </summary>
        public bool AllowDBNull { get; set; }

        /// <summary>
        /// Defines the Delimiter string, by default this is a simple semicolon ";" but Excel ist a tab "   " 
        /// </summary>
        public string Delimiter { get; set; } = ";";
        /// <summary>
        /// Defines the Date Format for reading and interpreting date fields, by default its ISO "yyyyMMdd"
        /// </summary>
        public string DateFormat { get; set; } = "yyyyMMdd";

        /// <summary>
        /// Return the NumberFormat to use for converting double values, by default its the en-US 
        /// </summary>
        public NumberFormatInfo NumberFormat { get; set; } = new CultureInfo("en-US").NumberFormat;
        /// <summary>
        /// Default empty string value to use for empty or null values while importing, if AllowDBNull is set to false
        /// </summary>
        public string EmptyStringValue { get; set; } = "";

        /// <summary>
        /// Default empty DateTime value to use for empty or null values while importing, if AllowDBNull is set to false
        /// </summary>
        public DateTime EmptyDateTimeValue { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Defines the rows which are interpreted as header rows if HeaderRows > 0
        /// </summary>
        public int HeaderRows { get { return headerRows; } set { headerRows = Math.Max(value, 0); } }
        private int headerRows = 1;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="HeaderRows"></param>
        public CSVTableAdapter(int HeaderRows = 1)
        {
            // Values of 0 or less mean there is no header; the property stores them as 0.
            this.HeaderRows = HeaderRows;
        }

        /// <summary>
        /// imports a Csv from file
        /// </summary>
        /// <param name="Table"></param>
        /// <param name="FileName"></param>
        public void FromFile(ref DataTable Table, string FileName)
        {
            CheckForEmptyTable(Table);

            string[] lines = System.IO.File.ReadAllLines(FileName);
            ParseToTable(ref Table, lines);
        }

        /// <summary>
        /// imports a Csv from file, whith a given encoding
        /// </summary>
        /// <param name="Table"></param>
        /// <param name="FileName"></param>
        /// <param name="FileEncoding"></param>
        public void FromFile(ref DataTable Table, string FileName, Encoding FileEncoding)
        {
            CheckForEmptyTable(Table);

            string[] lines = System.IO.File.ReadAllLines(FileName, FileEncoding);
            ParseToTable(ref Table, lines);
        }

        /// <summary>
        /// imports a Csv into a new Datatable
        /// </summary>
        /// <param name="FileName"></param>
        public DataTable FromFileRaw(string FileName)
        {
            string[] lines = System.IO.File.ReadAllLines(FileName);
            return ParseToTableRaw(lines);
        }

        /// <summary>
        /// imports a Csv into a new Datatable whith a given encoding
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="FileEncoding"></param>
        /// <returns></returns>
        public DataTable FromFileRaw(string FileName, Encoding FileEncoding)
        {
            string[] lines = System.IO.File.ReadAllLines(FileName, FileEncoding);
            return ParseToTableRaw(lines);
        }

        /// <summary>
        /// imports a csv from a string into a given datatable
        /// </summary>
        /// <param name="Table"></param>
        /// <param name="Content"></param>
        public void FromString(ref DataTable Table, string Content)
        {
            CheckForEmptyTable(Table);

            // Splits on CRLF, LF and CR, as File.ReadAllLines does.
            var lines = Content.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
            ParseToTable(ref Table, lines);
        }

        /// <summary>
        /// imports a csv from a string into a new datatable
        /// </summary>
        /// <param name="Content"></param>
        /// <returns></returns>
        public DataTable FromStringRaw(string Content)
        {
            var lines = Content.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
            return ParseToTableRaw(lines);
        }

        /// <summary>
        /// Writes the given datatable as csv to the given file
        /// </summary>
        /// <param name="Table"></param>
        /// <param name="FileName"></param>
        public void ToFile(DataTable Table, string FileName)
        {
            CheckForEmptyTable(Table);

            System.IO.File.WriteAllText(FileName, this.ToString(Table));
        }

        /// <summary>
        /// Writes the given datatable as csv to the given file with a give encoding
        /// </summary>
        /// <param name="Table"></param>
        /// <param name="FileName"></param>
        /// <param name="FileEncoding"></param>
        public void ToFile(DataTable Table, string FileName, Encoding FileEncoding)
        {
            CheckForEmptyTable(Table);

            System.IO.File.WriteAllText(FileName, this.ToString(Table), FileEncoding);
        }

        /// <summary>
        /// Returns a csv formated string from the given datatable
        /// </summary>
        /// <param name="Table"></param>
        /// <returns></returns>
        public string ToString(DataTable Table)
        {
            CheckForEmptyTable(Table);

            var columnsTypes = GetBaseDataTypes(Table);
            StringBuilder sb = new StringBuilder();

            //Write the header Rows first
            int colCount = Table.Columns.Count;
            if (this.HeaderRows > 0)
            {
                for (int i = 0; i < colCount; i++)
                {
                    if (i > 0)
                        sb.Append(Delimiter);

                    var c = Table.Columns[i];
                    string h;
                    // Caption is preferred over ColumnName. A table created by ParseToTableRaw has
                    // Caption equal to the name, so its header is written back unchanged.
                    if (!string.IsNullOrEmpty(c.Caption))
                        h = c.Caption;
                    else
                        h = c.ColumnName;

                    // Header text is quoted in the same way as string cells, so captions that
                    // contain the delimiter or quotes parse back correctly.
                    sb.Append(GetStringToCSV(h));
                }
                sb.AppendLine();

                if (this.HeaderRows > 1)
                {
                    // A line of colCount - 1 delimiters gives colCount empty cells. It pads the
                    // extra header rows so that re-reading with the same HeaderRows skips exactly
                    // these lines.
                    string EmptyLine = string.Concat(Enumerable.Repeat(this.Delimiter, colCount - 1));
                    //we'll write empty rows now, so that the cell contents are start at this.HeaderRows + n
                    for (int i = 0; i < this.HeaderRows - 1; i++)
                    {
                        sb.Append(EmptyLine);
                        sb.AppendLine();
                    }
                }
            }

            int rowIndex = 0;

            foreach (DataRow r in Table.Rows)
            {
                for (int i = 0; i < colCount; i++)
                {
                    if (i > 0)
                        sb.Append(Delimiter);

                    object value = r[i];
                    string cs = null;

                    //fire the format event if used
                    if (OnValueFormating != null)
                        OnValueFormating(value, rowIndex, i, Table, ref cs);

                    //if the value is already formated - just use these, if its null - format it for csv
                    if (cs == null)
                    {
                        switch (columnsTypes[i])
                        {
                            case BaseDataTypes.bdt_String:
                                cs = GetStringToCSV(value);
                                break;
                            case BaseDataTypes.bdt_Int:
                                cs = GetIntToCSV(value);
                                break;
                            case BaseDataTypes.bdt_Double:
                                cs = GetDoubleToCSV(value);
                                break;
                            case BaseDataTypes.bdt_DateTime:
                                cs = GetDateTimeToCSV(value);
                                break;
                        }
                    }

                    // Appending null adds nothing, so a cell with no formatted value is written as
                    // empty.
                    sb.Append(cs);

                }
                sb.AppendLine();
                rowIndex++;
            }

            return sb.ToString();
        }

        //private helper if we'll gonna read raw csv data - we have no mapping so we just add string columns
        private DataTable GetRawTableStruct(string HeaderRow)
        {
            string[] cols = this.ParseLine(HeaderRow);
            if (cols == null || cols.Length == 0)
                return null;

            DataTable result = new DataTable();
            foreach (var c in cols)
            {
                result.Columns.Add(c, typeof(string));
            }
            return result;
        }

        private DataTable GetRawTableAnonymStruct(string FirstRow)
        {
            string[] cols = ParseLine(FirstRow);
            if (cols == null || cols.Length == 0)
                return null;

            DataTable result = new DataTable();
            for (int i = 0; i < cols.Length; i++)
            {
                result.Columns.Add(string.Format("Column{0}", i + 1), typeof(string));
            }
            return result;
        }

        private DataTable ParseToTableRaw(string[] ContentLines)
        {
            if (ContentLines == null || ContentLines.Length == 0)
                return null;

            DataTable result = null;
            // With no header rows, columns are named Column1..n after the field count of the first
            // line, and that line is also read as data because the loop starts at 0.
            if (HeaderRows <= 0)
            {
                result = GetRawTableAnonymStruct(ContentLines[0]);
            }
            else
            {
                // Header text becomes the column names. DataTable rejects duplicate names, so a
                // header with repeated names makes Columns.Add throw.
                result = GetRawTableStruct(ContentLines[0]);
            }

            if (result == null)
                return null;

            int expectedColLength = result.Columns.Count;

            //start at HeaderRows since we expect HeaderRows lines to be a header
            for (int i = this.HeaderRows; i < ContentLines.Length; i++)
            {
                var row = result.NewRow();
                // Row numbers count from zero after the header rows, the same as in ParseToTable.
                int lineCounter = i - this.HeaderRows;
                string[] cols = ParseLine(ContentLines[i]);
                if (cols.Length == 0)
                    continue; // empty lines are skipped - simply ignore them

                if (cols.Length != expectedColLength)
                {
                    // Clears the rows already added, so a caller that catches the error never sees
                    // a partly filled result.
                    result.Rows.Clear(); //since we throw an exception, the returned table must not contain any data, because the content might be corrupt!
                    throw new CSVAdapterException(CSVAdapterExceptionCodes.ec_InvalidColumnCount, Properties.Messages.invalid_column_count, lineCounter);
                }

                for (int k = 0; k < expectedColLength; k++)
                {
                    row[k] = cols[k];
                }

                result.Rows.Add(row);
            }

            return result;
        }

        private void ParseToTable(ref DataTable Table, string[] ContentLines)
        {
            var columnsTypes = GetBaseDataTypes(Table);
            var expectedColLength = columnsTypes.Length;

            //check header rows first
            if (HeaderRows > 0 && ParseLine(ContentLines.FirstOrDefault()).Length != expectedColLength)
            {
                Table.Rows.Clear();
                throw new CSVAdapterException(CSVAdapterExceptionCodes.ec_InvalidColumnCount, Properties.Messages.invalid_column_count);
            }
            
            //start at HeaderRows since we expect HeaderRows lines to be a header (if we do not have a header, its 0 - so start at lines 0)
            for (int i = this.HeaderRows; i < ContentLines.Length; i++)
            {
                // A new row is created before the empty-line check, but it is only added once the
                // line is valid, so skipped lines leave nothing behind.
                var row = Table.NewRow();
                // Row indexes in events and exceptions count from the first data line, not from
                // the file line. Example: with HeaderRows = 2, file line 5 (index 4) is reported
                // as row 2.
                int lineCounter = i - this.HeaderRows;
                string[] cols = ParseLine(ContentLines[i]);
                if (cols.Length == 0)
                    continue; //empty row - continue with next

                if (cols.Length != expectedColLength)
                {
                    // Clears every row added by this call and also any rows the table held before
                    // the import.
                    Table.Rows.Clear(); //since we throw an exception, the returned table must not contain any data, because the content might be corrupt!  
                    throw new CSVAdapterException(CSVAdapterExceptionCodes.ec_InvalidColumnCount, Properties.Messages.invalid_column_count, lineCounter);
                }

                for (int k = 0; k < expectedColLength; k++)
                {
                    var col = cols[k];
                    object cv = null;

                    //event first
                    if (OnValueParsing != null)
                        OnValueParsing(col, lineCounter, k, Table, ref cv);

                    // A parse handler that leaves the value as null falls back to default parsing.
                    // A handler cannot store null itself, but it may store DBNull.Value.
                    if (cv == null) //if the event has set our value, then cv will be filled, otherwise cv will be null
                    {
                        //do default parsing
                        switch (columnsTypes[k])
                        {
                            case BaseDataTypes.bdt_String:
                                cv = GetStringFromCSV(col, lineCounter, k);
                                break;
                            case BaseDataTypes.bdt_DateTime:
                                cv = GetDateTimeFromCSV(col, lineCounter, k);
                                break;
                            case BaseDataTypes.bdt_Double:
                                cv = GetDoubleFromCSV(col, lineCounter, k);
                                break;
                            case BaseDataTypes.bdt_Int:
                                cv = GetIntFromCSV(col, lineCounter, k);
                                break;
                        }
                    }

                    //set the value from where ever it arrived
                    row[k] = cv;
                }

                Table.Rows.Add(row);
            }

        }

        private void CheckForEmptyTable(DataTable Table)
        {
            // A null table or one with no columns is rejected here, before any file is read or
            // written.
            if (Table == null || Table.Columns.Count == 0)
            {
                throw new CSVAdapterException(CSVAdapterExceptionCodes.ec_EmptyTable, Properties.Messages.table_is_empty);
            }
        }

        private object GetDateTimeFromCSV(string Value, int RowIndex, int ColIndex)
        {
            DateTime result = EmptyDateTimeValue;

            // When AllowDBNull is off, empty cells get the configured defaults, which on export
            // are written as real values instead of empty cells.
            if (string.IsNullOrEmpty(Value))
            {
                if (AllowDBNull)
                    return DBNull.Value;
                return result;
            }

            // A null provider means the current culture is used for any culture-dependent parts of
            // DateFormat.
            if (DateTime.TryParseExact(Value, DateFormat, null, DateTimeStyles.None, out result))
                return result;

            throw new CSVAdapterException(CSVAdapterExceptionCodes.ec_InvalidValueFormat, Properties.Messages.invalidvalueformat, RowIndex, ColIndex);
        }

        private object GetDoubleFromCSV(string Value, int RowIndex, int ColIndex)
        {
            double result = EmptyDoubleValue;

            if (string.IsNullOrEmpty(Value))
            {
                if (AllowDBNull)
                    return DBNull.Value;
                return result;
            }

            // NumberStyles.Any also accepts thousands separators, currency symbols and parentheses
            // under NumberFormat.
            if (double.TryParse(Value, NumberStyles.Any, NumberFormat, out result))
                return result;

            throw new CSVAdapterException(CSVAdapterExceptionCodes.ec_InvalidValueFormat, Properties.Messages.invalidvalueformat, RowIndex, ColIndex);
        }

        private object GetIntFromCSV(string Value, int RowIndex, int ColIndex)
        {
            long result = EmptyIntValue;

            if (string.IsNullOrEmpty(Value))
            {
                if (AllowDBNull)
                    return DBNull.Value;
                return result;
            }

            // Parses with the current culture. The result is always a long, and storing it into an
            // Int16 or Int32 column relies on DataRow conversion, which fails on out-of-range
            // values.
            if (long.TryParse(Value, out result))
                return result;

            throw new CSVAdapterException(CSVAdapterExceptionCodes.ec_InvalidValueFormat, Properties.Messages.invalidvalueformat, RowIndex, ColIndex);
        }

        private object GetStringFromCSV(string Value, int RowIndex, int ColIndex)
        {
            if (string.IsNullOrEmpty(Value))
            {
                if (AllowDBNull)
                    return DBNull.Value;
                return EmptyStringValue;
            }
            return Value;
        }

        private string GetStringToCSV(object Value)
        {
            // DBNull is written as an empty cell. On import an empty cell becomes DBNull again
            // only when AllowDBNull is set, otherwise the Empty*Value default.
            if (DBNull.Value.Equals(Value))
                return string.Empty;
            return EncloseInQuoutes(Convert.ToString(Value));
        }

        //check wether a string is quouted if needed
        private string EncloseInQuoutes(string Value)
        {
            //if the string contains even one of the special chars which are
            if (Value.Contains(Delimiter) || Value.Contains(QUOUTE) || Value.Contains("\r") || Value.Contains("\n"))
                Value = string.Format("{0}{1}{0}", QUOUTE, Value.Replace(QUOUTE, ESCAPED_QUOUTE));
            return Value;
        }

        private string GetIntToCSV(object Value)
        {
            if (DBNull.Value.Equals(Value))
                return string.Empty;
            return EncloseInQuoutes(Convert.ToString(Value));
        }

        private string GetDoubleToCSV(object Value)
        {
            if (DBNull.Value.Equals(Value))
                return string.Empty;
            // Uses NumberFormat so that writing matches the parsing in GetDoubleFromCSV; with the
            // en-US default, 1.5 is written as "1.5".
            return EncloseInQuoutes(Convert.ToDouble(Value).ToString(NumberFormat));
        }

        private string GetDateTimeToCSV(object Value)
        {
            if (DBNull.Value.Equals(Value))
                return string.Empty;
            // Writes with DateFormat so the same adapter can read the value back. With the default
            // yyyyMMdd the time of day is lost.
            return EncloseInQuoutes(Convert.ToDateTime(Value).ToString(DateFormat));
        }

        private string[] ParseLine(string Line)
        {
            if (string.IsNullOrEmpty(Line))
                return new string[0];

            //if the source does not contain the double quout character - simply return split by delimiter
            if (!Line.Contains(QUOUTE))
                return Line.Split(new[] { Delimiter }, StringSplitOptions.None);

            //start with full parsing
            List<string> result = new List<string>();

            //if the string does not contain the delimiter and is not quoted - just simply return one value with the whole string
            if (Line.IndexOf(Delimiter) == -1 && Line[0] != '"')
                result.Add(Line);
            else
            {
                int curr_index = 0;
                int i = 0;
                while (curr_index < Line.Length)
                {
                    // if its quoted - we have to parse manually until we find a matching quoute
                    if (Line[curr_index] == '"')
                    {
                        i = curr_index + 1; //search behind the opening quote
                        bool done = false;

                        // Scans for each quote-plus-delimiter pair until one closes the field.
                        // Example with delimiter ";": in "a"";b";c the first pair follows two
                        // quotes (even, so it is escaped) and the search goes on; the next pair
                        // follows one quote (odd), so it closes the field.
                        while (!done)
                        {
                            //get the quouted string until the next "; until there is no matching end
                            i = Line.IndexOf(QUOUTE + Delimiter, i);
                            if (i == -1)
                            {
                                // With no closing quote-plus-delimiter, the field runs to the end
                                // of the line. A quoted last field therefore keeps its closing
                                // quote, which is stripped below.
                                i = Line.Length; //no more found, travel to end
                                done = true;
                            }
                            else
                            {
                                //this might be the mached quoute - lets count the quoutes before it, without the opening one
                                int QuotesFound = 1;
                                // Counts the run of quotes directly before the candidate closing
                                // quote, stopping at the opening quote. The candidate itself
                                // counts as one, so an odd total means the last quote is not
                                // paired as an escape.
                                for (int k = i - 1; k > curr_index; k--)
                                {
                                    if (Line[k] != '"')
                                        break;
                                    QuotesFound += 1;
                                }
                                if (QuotesFound % 2 != 0) //uneven couts are mached (["] = 1, ["""] = 3)
                                    done = true;
                                // Moves past the match so the next IndexOf cannot find the same
                                // position again; once done, this also puts i on the delimiter, so
                                // curr_index = i + Delimiter.Length starts the next field.
                                i += 1; //increase by one to start at next search
                            }
                        }
                        // Takes everything after the opening quote up to i. For a field closed
                        // mid-line, i points at the delimiter, so the closing quote is the last
                        // char and is removed just below.
                        string resVal = Line.Substring(curr_index + 1, i - curr_index - 1);
                        if (resVal.EndsWith(QUOUTE))
                            resVal = resVal.Substring(0, resVal.Length - 1);

                        // Escaped quote pairs are turned back into single quotes only after the
                        // enclosing quotes are removed. Doing it first would merge an escaped
                        // quote with the closing one.
                        result.Add(resVal.Replace(ESCAPED_QUOUTE, QUOUTE));
                    }
                    else
                    {
                        //get until the next semicolon
                        i = Line.IndexOf(Delimiter, curr_index);
                        if (i == -1)
                            i = Line.Length;
                        result.Add(Line.Substring(curr_index, i - curr_index));
                    }
                    // Skips the delimiter at i, whatever its length.
                    curr_index = i + Delimiter.Length;
                }
                // A line ending with the delimiter ends with an empty cell.
                if (curr_index == Line.Length)
                    result.Add(string.Empty);
            }

            return result.ToArray();
        }

        //datatypes supported
        private enum BaseDataTypes
        {
            bdt_String,
            bdt_Int,
            bdt_Double,
            bdt_DateTime,
            bdt_Unknown
        }

        //writes the basedatatypes from the given datatable - if a datatype is unknown, throws an Exception
        private BaseDataTypes[] GetBaseDataTypes(DataTable Table)
        {
            // Throws on the first unsupported column, before any row is touched, so a table with
            // such a column is never partly filled.
            BaseDataTypes[] result = new BaseDataTypes[Table.Columns.Count];
            for (int i = 0; i < Table.Columns.Count; i++)
            {
                var col = Table.Columns[i];
                var dt = GetBaseDataType(col);
                if (dt == BaseDataTypes.bdt_Unknown)
                    throw new CSVAdapterException(CSVAdapterExceptionCodes.ec_UnsupportedColumnType, Properties.Messages.unsupported_column_type, -1, i);
                result[i] = dt;
            }
            return result;
        }

        //maps a .net data type to basedata types
        private BaseDataTypes GetBaseDataType(DataColumn Col)
        {
            // Matches on the type's short name only. Unsigned, decimal, float and bool columns are
            // reported as unsupported.
            switch (Col.DataType.Name)
            {
                case "Int16":
                case "Int32":
                case "Int64":
                    return BaseDataTypes.bdt_Int;

                case "String":
                    return BaseDataTypes.bdt_String;

                case "Double":
                    return BaseDataTypes.bdt_Double;

                case "DateTime":
                    return BaseDataTypes.bdt_DateTime;

                default:
                    return BaseDataTypes.bdt_Unknown;
            }
        }

        /// <summary>
        /// event delegate for overriding the value parse process
        /// </summary>
        /// <param name="Value"></param>
        /// <param name="RowIndex"></param>
        /// <param name="ColumnIndex"></param>
        /// <param name="Table"></param>
        /// <param name="ParsedValue"></param>
        public delegate void ValueParseHandler(string Value, int RowIndex, int ColumnIndex, DataTable Table, ref object ParsedValue);

        /// <summary>
        /// event delegate for overriding the value format process
        /// </summary>
        /// <param name="Value"></param>
        /// <param name="RowIndex"></param>
        /// <param name="ColumnIndex"></param>
        /// <param name="Table"></param>
        /// <param name="FormatedValue"></param>
        public delegate void ValueFormatHandler(object Value, int RowIndex, int ColumnIndex, DataTable Table, ref string FormatedValue);
    }

    /// <summary>
    /// Exception Codes for use within CSV Adapter
    /// </summary>
    public enum CSVAdapterExceptionCodes
    {
        /// <summary>
        /// occurs only if the column of the provided datatable is not cast-able to a valid primitve data type
        /// </summary>
        ec_UnsupportedColumnType,

        /// <summary>
        /// the given column count in the csv does not correspond with the count of columns in the given table
        /// </summary>
        ec_InvalidColumnCount,

        /// <summary>
        /// the given value in a cell cannot be transformed into the given format or datatype
        /// </summary>
        ec_InvalidValueFormat,

        /// <summary>
        /// the given datatable has no valid table structure
        /// </summary>
        ec_EmptyTable
    }
}
