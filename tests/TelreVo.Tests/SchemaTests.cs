using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace TelreVo.Tests
{
    public class SchemaTests
    {
        private static readonly string[] MasterProcedures = { "select_OTP", "Insert_User_info", "loginOTP_User_info", "Insert_setcon_Multiuser" };

        // A company signed up gets every procedure that live code calls (procedures.txt,
        // from the callers' parameter lists; "?" where a caller passes its arguments in SQL text),
        // with its callers' parameter names and OUTPUT parameters; the master's are in the master.
        [Fact]
        public async Task EveryCalledProcedureIsThereWithItsCallersParameters()
        {
            string company = await Companies.SignUpOnTheWeb("boss", "Secret1");
            List<string> wrong = new List<string>();
            foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "procedures.txt")))
            {
                string[] columns = line.Split('\t');
                string database = MasterProcedures.Contains(columns[0]) ? Data.Master : company;
                DataTable found = Data.Table(database, "select p.name, p.is_output from sys.objects o left join sys.parameters p on p.object_id = o.object_id where o.name = @n and o.type = 'P'", ("@n", columns[0]));
                if (found.Rows.Count == 0)
                {
                    wrong.Add(columns[0] + ": missing");
                    continue;
                }
                if (columns[1] == "?")
                    continue;
                string expected = string.Join(",", columns[1].Split(',', StringSplitOptions.RemoveEmptyEntries).Select(p => p.ToLowerInvariant()).OrderBy(p => p));
                string actual = string.Join(",", found.Rows.Cast<DataRow>().Where(r => r["name"] != DBNull.Value)
                    .Select(r => r["name"].ToString().ToLowerInvariant() + (Convert.ToBoolean(r["is_output"]) ? " out" : "")).OrderBy(p => p));
                if (expected != actual)
                    wrong.Add(columns[0] + ": " + actual + " (callers: " + expected + ")");
            }
            Assert.True(wrong.Count == 0, string.Join("\n", wrong));
        }
    }
}
