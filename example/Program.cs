using System;
using System.Data;
using CyriRex.Tools.CSVAdapter;

namespace CyriRex.Tools.CSVAdapter.Example
{
    /// <summary>
    /// Example: reads the CSV file named on the command line into a typed table,
    /// prints its rows, then prints the table back as CSV
    /// </summary>
    class Program
    {
        static int Main(string[] Args)
        {
            DataTable table = new DataTable();
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Amount", typeof(int));
            table.Columns.Add("Price", typeof(double));
            table.Columns.Add("Day", typeof(DateTime));

            CSVTableAdapter adapter = new CSVTableAdapter();
            try
            {
                adapter.FromFile(ref table, Args[0]);
            }
            catch (CSVAdapterException ex)
            {
                Console.WriteLine("{0} at row {1}, column {2}: {3}", ex.ExceptionCode, ex.RowIndex, ex.ColumnIndex, ex.Message);
                return 1;
            }

            foreach (DataRow r in table.Rows)
            {
                Console.WriteLine("{0}: {1} x {2} on {3:yyyy-MM-dd}", r["Name"], r["Amount"], r["Price"], r["Day"]);
            }

            Console.WriteLine();
            Console.Write(adapter.ToString(table));
            return 0;
        }
    }
}
