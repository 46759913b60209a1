using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;

/// <summary>
/// Brings a company's database up to the current schema: each batch of App_Data/DbScript.sql is
/// run in turn, and those whose objects are already there fail on their own.
/// </summary>
public static class UpdateDB
{
    public static void upgradeDBs(string constr)
    {
        string script = File.ReadAllText(HttpContext.Current.Server.MapPath("~/App_Data/DbScript.sql"));
        foreach (string batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
        {
            if (batch.Trim().Length == 0)
                continue;
            try
            {
                Database.ExecuteText(constr, batch);
            }
            catch (Exception)
            {
            }
        }
    }
}
