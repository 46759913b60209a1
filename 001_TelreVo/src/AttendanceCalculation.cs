using System;
using System.Data;
using System.Data.SqlClient;

/// <summary>
/// The attendance calls of the older services and pages, in their own argument order; the work
/// is Process_Data's.
/// </summary>
public static class AttendanceCalculation
{
    public static void CalculateAttendanceFast(double eEmpId, DateTime mNDate, DateTime MxDate, string con, DataTable Mst_allshift, DataTable dtcheckapi, int process, DataTable dtOfficeTime)
    {
        Process_Data.CalculateAttendanceFast(eEmpId, mNDate, MxDate, con, dtcheckapi, Mst_allshift, process);
    }

    public static void GenerateDutyRegisterforMonthFast(double eEmpId, DateTime mNDate, DateTime MxDate, string con)
    {
        Process_Data.GenerateDutyRegisterforMonthFast(eEmpId, mNDate, MxDate, con);
    }

    public static void GenerateDutyRegisterforMonth(double eEmpId, DateTime mNDate, DateTime MxDate, string con)
    {
        Process_Data.GenerateDutyRegisterforMonthFast(eEmpId, mNDate, MxDate, con);
    }

    public static DataTable Select_AllEmployeeId1(string con)
    {
        return Database.ExecuteTextDataTable(con, "Select Empid from mst_employee where Active=1 order by Empid");
    }

    /// <summary>
    /// Deletes the second and later copies of a raw punch (same card, same time) in the range.
    /// </summary>
    public static void RemoveDuplicatePunch(DateTime mNDate, DateTime MxDate, string con)
    {
        using (SqlConnection conn = new SqlConnection(con))
        using (SqlCommand command = new SqlCommand("Delete from Tran_MachineRawPunch where convert(char(10),PunchDatetime,112) between @From and @To and Tran_MachineRawPunchId not in (Select min(Tran_MachineRawPunchId) from Tran_MachineRawPunch where convert(char(10),PunchDatetime,112) between @From and @To group by CardNo,PunchDatetime)", conn))
        {
            command.Parameters.AddWithValue("@From", mNDate.ToString("yyyyMMdd"));
            command.Parameters.AddWithValue("@To", MxDate.ToString("yyyyMMdd"));
            conn.Open();
            command.ExecuteNonQuery();
        }
    }
}
