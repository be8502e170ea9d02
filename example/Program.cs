using System;
using System.Data;
using System.Linq;
using COSystemLib;
using ReportManagerLib;
using SqlServerStandIn;

namespace ReportExample
{
    /// <summary>
    /// Runs both insurance reports on a SQLite database made from db/schema.sql.
    /// Arguments: database file, Year, Month, departmentId, post, business.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            DataSource.UseDatabase(SqlServerStandInFactory.Instance, "Data Source=" + args[0]);
            Print("Insurance enrolment (增员)", new HrReport().getUserInsuranceAddReport(args[1], args[2], args[3], args[4], args[5]));
            Print("Insurance reduction (减员)", new HrReport().getUserInsuranceAbateReport(args[1], args[2], args[3], args[4], args[5]));
        }

        /// <summary>
        /// Prints the heading, the column names, then one line a row.
        /// </summary>
        private static void Print(string heading, DataTable table)
        {
            Console.WriteLine("== " + heading + " ==");
            Console.WriteLine(string.Join("\t", table.Columns.Cast<DataColumn>()));
            foreach (DataRow row in table.Rows)
            {
                Console.WriteLine(string.Join("\t", row.ItemArray));
            }
        }
    }
}
