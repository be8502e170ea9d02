// A stand-in for SQL Server, which these machines do not have: its connections are SQLite
// connections (Microsoft.Data.Sqlite) that accept the SQL Server forms that HrReport's two
// reports send, and compute each as SQL Server does. Only those forms, nothing more.
using System;
using System.Data.Common;
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>
    /// Provider factory to name to COSystemLib in place of SQL Server's client factory; the
    /// connection string is SQLite's, e.g. "Data Source=hr.db".
    /// </summary>
    public sealed class SqlServerStandInFactory : DbProviderFactory
    {
        public static readonly SqlServerStandInFactory Instance = new SqlServerStandInFactory();

        public override DbConnection CreateConnection()
        {
            return new SqlServerStandInConnection();
        }
    }

    /// <summary>
    /// A SQLite connection with SQL Server's built-in functions that SQLite lacks.
    /// </summary>
    public class SqlServerStandInConnection : SqliteConnection
    {
        public SqlServerStandInConnection()
        {
            CreateFunction("Year", (DateTime? date) => date?.Year);
            CreateFunction("Month", (DateTime? date) => date?.Month);
            // DATEDIFF(day, start, end) counts the midnights between the two dates.
            CreateFunction("DATEDIFF", (string part, DateTime? start, DateTime? end) =>
                part.Equals("day", StringComparison.OrdinalIgnoreCase)
                    ? (end?.Date - start?.Date)?.Days
                    : throw new NotSupportedException("DATEDIFF " + part));
            // Convert(varchar(n), value): varchar(n) gives the length, Convert the value's text
            // cut to that length.
            CreateFunction("varchar", (int length) => length);
            CreateFunction("Convert", (int length, object value) =>
            {
                string text = Convert.ToString(value, CultureInfo.InvariantCulture);
                return value == null || value is DBNull ? null
                    : text.Substring(0, Math.Min(length, text.Length));
            });
        }

        public override SqliteCommand CreateCommand()
        {
            return new SqlServerStandInCommand { Connection = this, Transaction = Transaction };
        }
    }

    /// <summary>
    /// A SQLite command that takes SQL Server's text: a date part given as a bare word, and '+'
    /// joining text.
    /// </summary>
    public class SqlServerStandInCommand : SqliteCommand
    {
        // A quoted text (with a '+' after it), a '+' before a quoted text, or DATEDIFF's date part.
        private static readonly Regex SqlServerForms = new Regex(
            @"('(?:[^']|'')*')(\s*\+)?|\+(?=\s*')|\bDATEDIFF\s*\(\s*(\w+)\s*,", RegexOptions.IgnoreCase);

        public override string CommandText
        {
            get { return base.CommandText; }
            set
            {
                base.CommandText = value == null ? null : SqlServerForms.Replace(value, match =>
                    match.Groups[3].Success ? "DATEDIFF('" + match.Groups[3].Value + "',"
                    : match.Groups[1].Success ? match.Groups[1].Value + (match.Groups[2].Success ? "||" : "")
                    : "||");
            }
        }
    }
}
