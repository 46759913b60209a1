using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.SqlClient;
using Xunit;

namespace TelreVo.Tests
{
    /// <summary>
    /// What a user sees outside the browser: the site's databases (on the SQL Server stand-in) and
    /// the mail and gateway requests the site sent (the outbox folder, TELREVO_OUTBOX).
    /// </summary>
    public static class Data
    {
        public static readonly string Master = Environment.GetEnvironmentVariable("TELREVO_MASTER") ?? "selmeliowebuser";

        private static readonly string Outbox = Environment.GetEnvironmentVariable("TELREVO_OUTBOX") ?? Path.Combine(AppContext.BaseDirectory, "outbox");

        public static DataTable Table(string database, string sql, params (string Name, object Value)[] parameters)
        {
            using (SqlConnection connection = new SqlConnection("Data Source=" + (Environment.GetEnvironmentVariable("TELREVO_SQL") ?? "127.0.0.1,1433") + ";Initial Catalog=" + database + ";User ID=sa;Password=stand-in;Encrypt=false"))
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                foreach ((string name, object value) in parameters)
                    command.Parameters.AddWithValue(name, value);
                DataTable table = new DataTable();
                new SqlDataAdapter(command).Fill(table);
                return table;
            }
        }

        /// <summary>The newest mail sent to this address (one of its recipients) as the outbox keeps it (headers and all parts).</summary>
        public static string RawMail(string to)
        {
            string file = Directory.GetFiles(Outbox, "mail-*.eml").OrderBy(f => f)
                .LastOrDefault(f => File.ReadLines(f).Take(2).Any(line => line.StartsWith("X-Envelope-To: ") && line.Substring(15).Split(", ").Contains(to, StringComparer.OrdinalIgnoreCase)));
            Assert.True(file != null, "no mail to " + to);
            return File.ReadAllText(file);
        }

        /// <summary>The URLs of the gateway requests (SMS ...) in the outbox that hold this text, oldest first.</summary>
        public static string[] Requests(string text)
        {
            return Directory.GetFiles(Outbox, "http-*.http").OrderBy(f => f)
                .Select(f => File.ReadLines(f).First()).Select(line => line.Substring(line.IndexOf(' ') + 1, line.LastIndexOf(' ') - line.IndexOf(' ') - 1))
                .Where(url => url.Contains(text)).ToArray();
        }

        /// <summary>The text of the newest mail sent to this address.</summary>
        public static string LastMail(string to)
        {
            string mail = RawMail(to);
            int body = mail.IndexOf("\r\n\r\n", StringComparison.Ordinal) >= 0 ? mail.IndexOf("\r\n\r\n", StringComparison.Ordinal) : mail.IndexOf("\n\n", StringComparison.Ordinal);
            string text = mail.Substring(body).Trim();
            return Regex.IsMatch(mail, @"Content-Transfer-Encoding: base64", RegexOptions.IgnoreCase)
                ? Encoding.UTF8.GetString(Convert.FromBase64String(Regex.Replace(text, @"\s", "")))
                : text;
        }
    }
}
