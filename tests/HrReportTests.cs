using System;
using System.Data;
using System.IO;
using System.Linq;
using COSystemLib;
using Microsoft.Data.Sqlite;
using ReportManagerLib;
using SqlServerStandIn;
using Xunit;

namespace ReportManagerLib.Tests
{
    /// <summary>
    /// Both reports on a fresh database made from db/schema.sql, named to COSystemLib through the
    /// SQL Server stand-in as the example names it. Each user is listed or left out by one condition.
    /// </summary>
    public class HrReportTests : IDisposable
    {
        /// <summary>
        /// Header names of the eighteen post columns, "P1|P2|…|P18", so expected lines need not
        /// spell them out.
        /// </summary>
        private static readonly string Posts = string.Join("|", Enumerable.Range(1, 18).Select(i => "P" + i));
        /// <summary>
        /// The temporary file starts empty, and SQLite opens an empty file as a new database.
        /// </summary>
        private readonly string file = Path.GetTempFileName();

        public HrReportTests()
        {
            // The current database is static, so each new test instance replaces it with its own
            // file.
            DataSource.UseDatabase(SqlServerStandInFactory.Instance, "Data Source=" + file);
            // The path is relative, so schema.sql is looked for in the test run's working
            // directory.
            Execute(File.ReadAllText("schema.sql"));
            Insert("System_Department", 3, "Sales");
            Insert("System_Department", 4, "Plant");
            Insert("system_paramValue", 10400504, "1", "Urban");
            Insert("system_paramValue", 10400504, "2", "Rural");
            Insert("system_paramValue", 10400505, "1", "Other type");
            // UserID, UserName, PostTitle, AssuranceInfo, IsDifficulty, residenceType, DepartmentID, post, business
            Insert("System_Users", 1, "Ann", "ABCDEFGHIJKLMNOPQR", "1,2", 1, "1", 3, 7, 9);
            // Bob and Ivy have department 4, post 8 and business 10 where the others have 3, 7 and
            // 9, so the filter tests can tell the two groups apart.
            Insert("System_Users", 2, "Bob", null, "1", 2, "2", 4, 8, 10);
            // Cat matches Ann except that AssuranceInfo starts with "2", and is missing from the
            // expected enrolment rows.
            Insert("System_Users", 3, "Cat", null, "2,1", 1, "1", 3, 7, 9);
            Insert("System_Users", 4, "Dov", null, "1", 3, "1", 3, 7, 9);
            Insert("System_Users", 5, "Eli", null, "1", 1, "1", 3, 7, 9);
            Insert("System_Users", 6, "Fay", null, "1", 1, "1", 3, 7, 9);
            Insert("System_Users", 7, "Gus", null, "1", 1, "1", 3, 7, 9);
            Insert("System_Users", 8, "Hal", null, "1", 3, "1", 3, 7, 9);
            Insert("System_Users", 9, "Ivy", null, "1", 3, "2", 4, 8, 10);
            Insert("System_Users", 10, "Jon", null, "1", 3, "1", 3, 7, 9);
            Insert("System_Users", 11, "Kim", null, "1", 3, "1", 3, 7, 9);
            Insert("System_Users", 12, "Lea", null, "1", 3, "1", 3, 7, 9);
            Insert("System_Users", 13, "Nia", null, "2,1", 3, "1", 3, 7, 9);
            // UserID, Status, BeginDate, EndDate
            Insert("HR_Contract", 1, 1, "2023-03-15", "2024-05-31");
            Insert("HR_Contract", 2, 1, "2022-01-10", "2024-05-01");
            Insert("HR_Contract", 3, 1, "2023-01-01", "2024-05-01");
            Insert("HR_Contract", 4, 1, "2023-01-01", "2024-05-01");
            Insert("HR_Contract", 5, 1, "2023-01-01", "2024-05-01");
            Insert("HR_Contract", 6, 1, "2023-01-01", "2024-06-01");
            // Gus's contract has status 3, the only one that is not 1.
            Insert("HR_Contract", 7, 3, "2023-01-01", "2024-05-01");
            // ID, UserID, InsuranceType, InsuranceInfo
            Insert("HR_Insurance", 1, 5, 1, 1);
            Insert("HR_Insurance", 2, 11, 1, 2);
            // UserID, TypeID, ForceDate, OtherInfo
            Insert("Hr_ChangeDetail", 1, 4, "2024-05-01", "moved");
            Insert("Hr_ChangeDetail", 8, 4, "2024-05-20", "moved");
            Insert("Hr_ChangeDetail", 9, 4, "2024-04-02", "left");
            // Jon's change takes effect in 2025, after May 2024 and also after December 2024.
            Insert("Hr_ChangeDetail", 10, 4, "2025-01-01", "left");
            Insert("Hr_ChangeDetail", 11, 4, "2024-05-01", "left");
            // Lea's change has type 3 where the others have 4.
            Insert("Hr_ChangeDetail", 12, 3, "2024-05-01", "left");
            Insert("Hr_ChangeDetail", 13, 4, "2024-05-01", "left");
        }

        public void Dispose()
        {
            SqliteConnection.ClearAllPools();
            File.Delete(file);
        }

        [Fact]
        public void EnrolmentListsUsersWhoseContractEndsBeforeNextMonth()
        {
            // Ann's eighteen-letter PostTitle comes out one letter per post column. Bob's null
            // PostTitle gives eighteen empty values, because a DBNull joins as empty text.
            Assert.Equal(new[]
            {
                "UserName|" + Posts + "|YearDate|MonthDate|residenceType",
                "Ann|A|B|C|D|E|F|G|H|I|J|K|L|M|N|O|P|Q|R|2023|3|Urban",
                "Bob" + new string('|', 18) + "|2022|1|Rural",
            }, Lines(new HrReport().getUserInsuranceAddReport("2024", "5", "0", "0", "0")));
        }

        [Fact]
        public void ReductionListsUsersChangedBeforeNextMonth()
        {
            Assert.Equal(new[]
            {
                "UserName|" + Posts + "|YearDate|MonthDate|residenceType|DepartmentName|OtherInfo",
                "Hal" + new string('|', 18) + "|2024|5|Urban|Sales|moved",
                "Ivy" + new string('|', 18) + "|2024|4|Rural|Plant|left",
            }, Lines(new HrReport().getUserInsuranceAbateReport("2024", "5", "0", "0", "0")));
        }

        [Theory]
        [InlineData("0", "0", "0", "Ann,Bob;Hal,Ivy")]
        [InlineData("3", "0", "0", "Ann;Hal")]
        [InlineData("0", "8", "0", "Bob;Ivy")]
        [InlineData("0", "0", "9", "Ann;Hal")]
        [InlineData("3a", "0", "0", ";")]
        public void FiltersKeepOnlyTheirOwnRows(string departmentId, string post, string business, string names)
        {
            Assert.Equal(names, Names("2024", "5", departmentId, post, business));
        }

        [Fact]
        public void DecemberCountsUpToJanuaryOfTheNextYear()
        {
            // Fay's contract ends 2024-06-01, which is too late for May but is counted for
            // December. Jon's 2025-01-01 change still is not.
            Assert.Equal("Ann,Bob,Fay;Hal,Ivy", Names("2024", "12", "0", "0", "0"));
        }

        [Theory]
        [InlineData(" 12 ", 12)]
        [InlineData("abc", 0)]
        [InlineData(null, 0)]
        public void YearAndMonthThatAreNotNumbersCountAsZero(string text, int number)
        {
            // Surrounding spaces are ignored, and anything that fails to parse, null included,
            // gives 0.
            Assert.Equal(number, PublicFuction.CStrToInt(text));
        }

        /// <summary>
        /// The user names of both reports, each report's sorted, the two joined by ";".
        /// </summary>
        private static string Names(string year, string month, string departmentId, string post, string business)
        {
            HrReport report = new HrReport();
            // Example: May 2024 with no filters gives "Ann,Bob;Hal,Ivy", enrolment names before
            // reduction names.
            return string.Join(";", new[]
            {
                report.getUserInsuranceAddReport(year, month, departmentId, post, business),
                report.getUserInsuranceAbateReport(year, month, departmentId, post, business),
            }.Select(table => string.Join(",", table.Rows.Cast<DataRow>().Select(row => row["UserName"]).OrderBy(name => name))));
        }

        /// <summary>
        /// The column names, then each row sorted, one line each with "|" between the values.
        /// </summary>
        private static string[] Lines(DataTable table)
        {
            // The header stays first and the rows are sorted, so the order in which the query
            // returns rows does not affect the comparison.
            return new[] { string.Join("|", table.Columns.Cast<DataColumn>()) }
                .Concat(table.Rows.Cast<DataRow>().Select(row => string.Join("|", row.ItemArray)).OrderBy(line => line))
                .ToArray();
        }

        private void Insert(string table, params object[] values)
        {
            // The parameters are named $0, $1, … in order, so the values must follow the column
            // order that schema.sql gives the table.
            Execute("INSERT INTO " + table + " VALUES (" + string.Join(",", values.Select((value, i) => "$" + i)) + ")", values);
        }

        private void Execute(string sql, params object[] values)
        {
            // A plain SQLite connection, so this SQL is not rewritten the way the reports' SQL
            // Server text is. Each call opens and closes its own connection.
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + file))
            {
                connection.Open();
                SqliteCommand command = connection.CreateCommand();
                command.CommandText = sql;
                for (int i = 0; i < values.Length; i++)
                {
                    command.Parameters.AddWithValue("$" + i, values[i] ?? DBNull.Value);
                }
                command.ExecuteNonQuery();
            }
        }
    }
}
