/*
 * Records a manual punch for a card number. It looks the card up in the employee table and inserts
 * a raw punch row marked manual only if a match exists. The caller always gets a status string,
 * never an exception.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Data;

[WebService(Namespace = "http://tempuri.org/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
public class ManualPunch : System.Web.Services.WebService
{

    public ManualPunch ()
    {

    }

    [WebMethod]
    public string InsertManualPunch(string Cardno, string PunchDateTime)
    {

        string result = "";

        try
        {
            string safeCardno = Cardno.Trim().Replace("'", "''");
            string safePunchDateTime = PunchDateTime.ToString().Trim().Replace("'", "''");

            // Any number of matching rows counts as a match; the count only gates the insert.
            DataTable employeeRows = Database.ExecuteTextDataTable(Database._WF_APPLICATION, "Select * from  dbo.Mst_Employee Where CardNo='" + safeCardno + "'");

            if (employeeRows.Rows.Count > 0)
            {
                // The punch time string is stored exactly as given after trimming, with fixed
                // flags p_Day 'N', IsManual 'Y' and MachineNo '0'.
                Database.ExecuteText(Database._WF_APPLICATION,"Insert into dbo.Tran_MachineRawPunch(cardno,PunchDateTime,p_Day,IsManual,MachineNo) Values('" + safeCardno + "','" + safePunchDateTime + "','N','Y','0')");
                result = " Manual Punch Insert Successfully";
            }
            else
            {
                result = "This  Employee Cardno does not exist in Database";
            }
        }
        catch (Exception)
        {
            // Any failure, including a null argument hitting Trim or a database error, ends here,
            // and the exception detail is dropped.
            result = "Manual Punch Not Inserted";
        }

        return result;

    }
}
