/*
 * Writes a test entry to a fixed text file when Button1 is clicked; the page load does nothing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using System.Data.Sql;
using System.Data.SqlClient;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Net.Mail;
using System.IO;

public partial class poenport : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // formResult is a non-null string constant, so both lines below are written and the type
        // line reads System.String.
        object formResult = "ddfdd";

        // Opened in append mode, so each click adds one block; the file is created if missing, but
        // a missing folder throws and is not caught.
        using (StreamWriter sw = new StreamWriter("D:\\notificationtest\\Onlineselmelio.com\\Error.txt", true))
        { 
            sw.WriteLine("-----------------------------------------------------------------------------");
            sw.WriteLine("Date : " + DateTime.Now.ToString());
            sw.WriteLine();

            if (formResult != null)
            {
               
                sw.WriteLine(formResult.GetType().FullName);
                sw.WriteLine("Message : " + formResult);
                   
            }
                    
        }   
    }
}
