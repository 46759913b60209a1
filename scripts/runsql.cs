// Creates a database on the SQL Server (the stand-in) and runs a T-SQL script in it, split into
// batches on its GO lines as the sign-up code runs DbScript.sql. scripts/start-site compiles it with
// Mono's mcs and runs it once on an empty data folder, with Mono's SqlClient as the site uses it.
// Usage: mono runsql.exe "<connection string without Initial Catalog>" <database> <script.sql>
using System;
using System.Data.SqlClient;
using System.IO;
using System.Text.RegularExpressions;

class RunSql
{
    static int Main(string[] args)
    {
        string server = args[0].TrimEnd(';') + ";";
        string database = args[1];
        using (SqlConnection master = new SqlConnection(server + "Initial Catalog=master"))
        {
            master.Open();
            new SqlCommand("CREATE DATABASE [" + database.Replace("]", "]]") + "]", master).ExecuteNonQuery();
        }
        string script = File.ReadAllText(args[2]);
        using (SqlConnection connection = new SqlConnection(server + "Initial Catalog=" + database))
        {
            connection.Open();
            foreach (string batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                if (batch.Trim().Length == 0)
                    continue;
                SqlCommand command = new SqlCommand(batch, connection);
                command.CommandTimeout = 120;
                command.ExecuteNonQuery();
            }
        }
        return 0;
    }
}
