using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.VisualBasic;
using Zaltezo._7;

public static partial class Process_Data
{
	/// <summary>
	/// Recomputes each Tran_Attendance row for employee eEmpId dated from mNDate to MxDate: shift,
	/// hours, late and early minutes, overtime, leave, holiday and week-off values, then writes one
	/// status row per day. When process is 1 it also sends late, in and out alerts.
	/// </summary>
	public static void CalculateAttendanceFast_New2025(double eEmpId, DateTime mNDate, DateTime MxDate, string con, int process)
	{
		#region "Declaration"

		int checkHoliday = 0;
		string temp = "";
		string temp1 = "";
		DataTable dtBreak1 = null;
		DataTable dtBreak2 = null;

		DateTime BK1beg = new DateTime();
		DateTime BK1end = new DateTime();
		DateTime BK2beg = new DateTime();
		DateTime BK2end = new DateTime();
		DateTime CBK1beg = new DateTime();
		DateTime CBK1end = new DateTime();
		DateTime CBK2beg = new DateTime();
		DateTime CBK2end = new DateTime();

		DataTable dt3;
		DateTime dtt = DateTime.Today;
		DataTable dtshiftinaday;
		DateTime Odatetime = new DateTime();
		DateTime Idatetime = new DateTime();

		String I = "null";
		String In2 = "null";
		String Out1 = "null";
		String O = "null";
		String shiftStart = "null";
		String shiftEnd = "null";
		String lunchStart = "null";
		String lunchEnd = "null";
		String In1Mannual = "N";
		String In2Mannual = "N";
		String Out1Mannual = "N";
		String Out2Mannual = "N";
		String outday = "A";
		Int64 WorkingDur = 0;
		Int64 ExcLunchHr = 0;
		Int64 OTduration = 0;
		Int64 OSduration = 0;
		Double OtAmount = 0;
		Int64 EarlyArrival = 0;
		Int64 EarlyDeparture = 0;
		Int64 LateArrival = 0;
		Int64 LunchEarlyDeparture = 0;
		Int64 LunchLateArrival = 0;
		Int64 TotalLoss = 0;
		Double LeaveValue = 0;
		Double PresentValue = 0;
		Double AbsentValue = 0;
		Double HolidayValue = 0;
		int WoValue = 0;
		int outworkdur = 0;
		int isAdjustment = 0;
		bool isworkingholiday = false;
		Int64 shiftDuration = 0;
		Int64 earlyGoing = 0;
		Int64 lateComing = 0;
		Int64 lunchLate = 0;
		Int64 lunchEarly = 0;
		Int64 lunTime = 0;
		Int64 glating = 0;
		string punchForAttend = "";
		Int64 ggating = 0;
		string holidaystart = "";
		string holidayend = "";
		string ERR = "";
		string valHlf2 = "";
		string fsql = "";
		int empRow = 0;
		string valHlf1 = "";

		#endregion

		dtt = mNDate;

		string ShiftStartTime = "";
		string ShiftEndTime = "";
		string LunchStartTime = "";
		string LunchEndTime = "";
		string sqlIn1 = "";
		string sqlOut2 = "";
		DataRow[] dr55 = null;

		try
		{
			dt3 = null;
			DataTable dtSms = null;

			using (SqlConnection sqlCon = new SqlConnection(con))
			{
				using (SqlCommand sqlcmd = new SqlCommand())
				{
					// Process_Data_1 returns two result sets. Table 0 holds the employee's
					// settings and table 1 holds the SMS settings. If the procedure does not
					// exist, the outer catch creates it and the current call ends with no rows
					// processed.
					sqlcmd.CommandText = "Process_Data_1";
					sqlcmd.Connection = sqlCon;

					sqlcmd.CommandType = CommandType.StoredProcedure;
					sqlcmd.Parameters.Add("@Empid", SqlDbType.NVarChar).Value = eEmpId.ToString();
					// Both @FromDate and @Todate receive MxDate, so the employee settings are read
					// as of the last day of the range.
					sqlcmd.Parameters.Add("@FromDate", SqlDbType.NVarChar).Value = MxDate.ToString("yyyy-MM-dd");
					sqlcmd.Parameters.Add("@Todate", SqlDbType.NVarChar).Value = MxDate.ToString("yyyy-MM-dd");
					sqlcmd.Parameters.Add("@temp", SqlDbType.NVarChar).Value = "";
					sqlcmd.Parameters.Add("@temp1", SqlDbType.NVarChar).Value = "";
					sqlCon.Open();
					SqlDataAdapter ad = new SqlDataAdapter(sqlcmd);
					DataSet ds = new DataSet();
					ad.Fill(ds);
					dt3 = ds.Tables[0];
					dtSms = ds.Tables[1];
					sqlCon.Close();
				}
			}

			if (dt3.Rows.Count > 0)
			{
				bool chk_shiftname = false;
				try
				{
					// The ShortLeave column decides whether only In-type machines count for the
					// first punch. A missing column leaves the flag false.
					chk_shiftname = dt3.Rows[0]["ShortLeave"].ToString() == "1" ? true : false;
				}
				catch (Exception)
				{
				}

				DataTable dt = null;
				// Single quotes are doubled because cardNo is pasted into many SQL literals
				// further down.
				string cardNo = dt3.Rows[0]["CardNo"].ToString().Replace("'", "''");

				checkHoliday = 1;

				// Only days that already have a Tran_Attendance row are processed. This method
				// never creates rows. The ascending order matters because the auto-shift code
				// reads Out2 from the previous row.
				string attendanceSql = "Select distinct DateOffice,rowid,LEAVECODE,ShiftAttended,Shift,Sms1,Sms3,Sms2,latesms1,ShiftType,Reason,Out2   from  Tran_Attendance      where empid =" + dt3.Rows[empRow]["EmpId"].ToString() + " and Convert(char(10), dateoffice,112) between  '" + mNDate.ToString("yyyyMMdd") + "' and  '" + MxDate.ToString("yyyyMMdd") + "'    order by dateoffice asc";
				dt = Database.ExecuteTextDataTable(con, attendanceSql);

				if (dt3.Rows[0]["IsAutoShift"].ToString() == "True")
				{
					// Each Auto_Shifts id goes through long.Parse before it is joined into the IN
					// list. A blank or non-numeric entry throws, and the outer catch ends the
					// whole run.
					string autoShiftIds = string.Join(",", Array.ConvertAll(dt3.Rows[0]["Auto_Shifts"].ToString().Split(','), id => long.Parse(id.Trim()).ToString()));
					dtshiftinaday = Database.ExecuteTextDataTable(con, "select * from mst_shift where ShiftId  in(" + autoShiftIds + ")");
				}
				else
				{
					dtshiftinaday = Database.ExecuteTextDataTable(con, "Select * from mst_shift  ");
				}

				int i = 0;
				// Each pass handles one day. Every per-day value is reset at the top of the pass,
				// because the variables are declared outside the loop.
				while (i <= dt.Rows.Count - 1)
				{
					int smsIn = dt.Rows[i]["Sms1"].ToString() == "1" ? 1 : 0;
					int smsOut = dt.Rows[i]["Sms2"].ToString() == "1" ? 1 : 0;
					int smsLate = dt.Rows[i]["latesms1"].ToString() == "1" ? 1 : 0;
					int sms3 = 0;
					string remark = "";

					I = "null";
					In2 = "null";
					Out1 = "null";
					O = "null";
					shiftStart = "null";
					shiftEnd = "null";
					lunchStart = "null";
					In1Mannual = "N";
					In2Mannual = "N";
					Out1Mannual = "N";
					Out2Mannual = "N";
					outday = "A";
					ExcLunchHr = 0;
					OTduration = 0;
					OSduration = 0;
					OtAmount = 0;
					EarlyArrival = 0;
					EarlyDeparture = 0;
					LateArrival = 0;
					LunchEarlyDeparture = 0;
					LunchLateArrival = 0;
					TotalLoss = 0;
					LeaveValue = 0;
					PresentValue = 0;
					AbsentValue = 0;
					HolidayValue = 0;
					WoValue = 0;
					outworkdur = 0;
					shiftDuration = 0;
					earlyGoing = 0;
					lateComing = 0;
					lunchLate = 0;
					lunchEarly = 0;
					lunTime = 0;
					glating = 0;
					ggating = 0;
					WorkingDur = 0;
					holidaystart = "";
					holidayend = "";
					ERR = "";

					// An empty ShiftAttended that is not DBNull falls back to the "Shift" column
					// selected in attendanceSql.
					if (dt.Rows.Count > 0)
					{
						valHlf1 = dt.Rows[i]["ShiftAttended"].ToString();
						if (dt.Rows[i]["ShiftAttended"] != DBNull.Value && dt.Rows[i]["ShiftAttended"].ToString().Trim().Equals(""))
						{
							valHlf1 = dt.Rows[i]["Shift"].ToString();
						}
						valHlf1 = valHlf1.Trim();
					}
					dtt = DateTime.Parse(dt.Rows[i]["DateOffice"].ToString());

					// For OFF, IGN and WO days the shift times come from the employee's default
					// ShiftId. Every other code is looked up by Shiftcode, and a failed lookup
					// falls back to the employee's default ShiftId.
					if (valHlf1 == "OFF" || valHlf1 == "IGN" || valHlf1 == "WO")
					{
						dr55 = dtshiftinaday.Select("ShiftId='" + dt3.Rows[0]["ShiftId"].ToString().Trim() + "'");
					}
					else
					{
						if (dtshiftinaday.Rows.Count > 0)
						{
							try
							{
								dr55 = dtshiftinaday.Select("Shiftcode='" + valHlf1 + "'");
								if (valHlf1.Trim() == "OFF")
								{
									dr55 = dtshiftinaday.Select("ShiftId='" + dt3.Rows[0]["ShiftId"].ToString().Trim() + "'");
								}
								valHlf1 = dr55[0]["Shiftcode"].ToString();
							}
							catch (Exception)
							{
								dr55 = dtshiftinaday.Select("ShiftId='" + dt3.Rows[0]["ShiftId"].ToString().Trim() + "'");
							}
						}
					}

					String logs = "";
					int morningtime = 0;
					// Auto shift picks the shift whose start time is closest to the first punch of
					// the day, with both values counted as minutes past midnight.
					if (dt3.Rows[0]["IsAutoShift"].ToString().Trim() == "True")
					{
						#region Auto Shift
						dr55 = dtshiftinaday.Select("Shiftcode='" + dt3.Rows[0]["ShiftId"].ToString().Trim() + "'");

						// ts11 runs parallel to the rows of dtshiftinaday. IndexOf later maps the
						// closest start back to a row. If two shifts share a start time, the first
						// one wins.
						int[] ts11 = new int[dtshiftinaday.Rows.Count];
						for (int ss112 = 0; ss112 <= dtshiftinaday.Rows.Count - 1; ss112++)
						{
							String ss1112 = CommonFunctions.FmtTime(dtshiftinaday.Rows[ss112]["StartTime"].ToString());
							ts11[ss112] = TimeSpan.Parse(ss1112).Hours * 60 + TimeSpan.Parse(ss1112).Minutes;
						}
						DateTime prevDate = dtt;
						prevDate = prevDate.AddDays(-1);
						DataTable dt55 = null;
						string shiftflag = "";
						DateTime morningdatetime;
						// A punch that counted as the previous day's out must not count again as
						// today's first in. On the first day of the range, the previous day's Out2
						// is read from the database. On later days it comes from dt, which is
						// updated in memory near the end of each pass.
						if (i == 0)
						{
							dt55 = Database.ExecuteTextDataTable(con, "Select min(Out2) as Out2 from tran_Attendance  where  convert(char(10),Dateoffice,112)='" + prevDate.ToString("yyyyMMdd") + "'  and  Empid=" + dt3.Rows[0]["Empid"].ToString());
							if (dt55.Rows[0]["Out2"] != DBNull.Value)
							{
								morningdatetime = DateTime.Parse(dt55.Rows[0]["Out2"].ToString());
								// The seconds are fixed at 59 so that a later "> shiftflag" skips
								// every punch inside the same minute as the previous out.
								shiftflag = morningdatetime.ToString("MMM dd yyyy HH:mm:59");
							}
						}
						else
						{
							if (dt.Rows[i - 1]["Out2"] != DBNull.Value)
							{
								morningdatetime = DateTime.Parse(dt.Rows[i - 1]["Out2"].ToString());
								shiftflag = morningdatetime.ToString("MMM dd yyyy HH:mm:59");
							}
						}
						DataTable dtFirstIn = null;

						if (chk_shiftname == true)
						{
							logs = "  and MachineNo in(select  Distinct  MachineNo  from  mst_machineType1 where in_Out in" +
								"('In') )";
						}

						// A formatted timestamp is always longer than 10 characters, so this only
						// tests whether a previous out was found.
						if (shiftflag.Length > 10)
						{
							try
							{
								// fsql carries the same cutoff into every punch query for this
								// day. It is cleared at the end of the pass.
								fsql = "and  punchdatetime>  '" + shiftflag + "'";
								dtFirstIn = Database.ExecuteTextDataTable(con, "select " +
								"min(convert(char(5),punchdatetime,108)) as intime from Tran_MachineRawPunch where cardno ='" +
								cardNo + "' and  convert(char(10),punchdatetime,112) ='" +
								dtt.Date.ToString("yyyyMMdd") + "'  and  punchdatetime >'" + shiftflag + "'" + logs);
							}
							catch (Exception)
							{
								dtFirstIn = Database.ExecuteTextDataTable(con, "select " +
									"min(convert(char(5),punchdatetime,108)) as intime from Tran_MachineRawPunch where cardno ='" +
									cardNo + "' and convert(char(10),punchdatetime,112) ='" +
									dtt.Date.ToString("yyyyMMdd") + "' " + logs);
							}
						}
						else
						{
							dtFirstIn = Database.ExecuteTextDataTable(con, "select min(convert(char(5),punchdatetime,108)) as " +
								"intime from Tran_MachineRawPunch where cardno ='" + cardNo +
								"' and convert(char(10),punchdatetime,112) ='" + dtt.Date.ToString("yyyyMMdd") + "'" + logs);
						}
						if (dtFirstIn.Rows.Count > 0 && dtFirstIn.Rows[0]["intime"].ToString().Length > 1)
						{
							// A first punch at 08:10 gives morningtime 490. If no punch is found,
							// morningtime stays 0 and the shift starting closest to midnight is
							// chosen.
							morningtime = TimeSpan.Parse(dtFirstIn.Rows[0]["intime"].ToString()).Hours * 60 + TimeSpan.Parse(dtFirstIn.Rows[0]["intime"].ToString()).Minutes;
						}

						I = "null";
						Out1 = "null";

						try
						{
							if (valHlf1.Trim() == "OFF")
							{
								int ss1 = ClosestTo(ts11, morningtime);
								int index = Array.IndexOf(ts11, ss1);
								string shiftct1 = dtshiftinaday.Rows[index]["ShiftCode"].ToString();
								dr55 = dtshiftinaday.Select("Shiftcode='" + shiftct1 + "'");
							}
							else
							{
								try
								{
									int ss1 = ClosestTo(ts11, morningtime);
									int index = Array.IndexOf(ts11, ss1);
									string shiftct1 = dtshiftinaday.Rows[index]["ShiftCode"].ToString();
									valHlf1 = shiftct1.Trim();
									dr55 = dtshiftinaday.Select("Shiftcode='" + shiftct1 + "'");
								}
								catch (Exception)
								{
									dr55 = dtshiftinaday.Select("Shiftcode='" + valHlf1 + "'");
								}
							}
						}
						catch (Exception)
						{
						}
						#endregion
					}

					#region Shift Timing
					string s5 = "00:00";
					string s11 = "00:00";
					// The punch window runs from shift start minus MaxEarlyComming to shift end
					// plus MaxLateGoing. The HH:mm values are read by fixed Substring positions,
					// so FmtTime must return exactly "HH:mm".
					if (dtshiftinaday.Rows.Count > 0)
					{
						// The shift's lunch and duplicate-punch settings are copied into the
						// employee row so that later code reads them from dt3. The copy is
						// overwritten for each day.
						dt3.Rows[0]["LunchDeduct_lunchbreakexceeds"] = dr55[0]["LunchDeduct_lunchbreakexceeds"].ToString();
						dt3.Rows[0]["LunchDeductAccordingtopunch"] = dr55[0]["LunchDeductAccordingtopunch"].ToString();
						dt3.Rows[0]["DuplidatePunchMin"] = dr55[0]["DuplidatePunchMin"].ToString();

						holidaystart = CommonFunctions.FmtTime(dr55[0]["StartTime"].ToString());
						holidayend = dtt.Date.ToString("yyyy-MM-dd") + " " + holidaystart.ToString();
						Odatetime = DateTime.Parse(holidayend);

						shiftStart = holidayend;

						holidaystart = CommonFunctions.FmtTime(dr55[0]["MaxEarlyComming"].ToString());
						Odatetime = Odatetime.AddHours(-Double.Parse(holidaystart.ToString().Trim().Substring(0, 2)));
						Odatetime = Odatetime.AddMinutes(-Double.Parse(holidaystart.ToString().Trim().Substring(3, 2)));

						holidaystart = CommonFunctions.FmtTime(dr55[0]["EndTime"].ToString());
						holidayend = dtt.Date.ToString("yyyy-MM-dd") + " " + holidaystart.ToString();
						Idatetime = DateTime.Parse(holidayend);

						// An end time earlier than the start time means the shift crosses
						// midnight. Example: start 22.00 and end 06.00 puts the end on the next
						// day.
						if (decimal.Parse(dr55[0]["EndTime"].ToString()) < decimal.Parse(dr55[0]["StartTime"].ToString()))
						{
							Idatetime = Idatetime.AddDays(1);
						}
						shiftEnd = Idatetime.ToString("yyyy-MM-dd HH:mm:ss");

						holidaystart = CommonFunctions.FmtTime(dr55[0]["MaxLateGoing"].ToString());
						Idatetime = Idatetime.AddHours(Double.Parse(holidaystart.ToString().Trim().Substring(0, 2)));
						Idatetime = Idatetime.AddMinutes(Double.Parse(holidaystart.ToString().Trim().Substring(3, 2)));

						// The widened window must still end after it starts. Otherwise the late
						// edge is moved to the next day.
						if (Idatetime < Odatetime)
						{
							Idatetime = Idatetime.AddDays(1);
						}

						holidaystart = CommonFunctions.FmtTime(dr55[0]["Break1Begun"].ToString());
						lunchStart = dtt.Date.ToString("yyyy-MM-dd") + " " + holidaystart.ToString();

						holidaystart = CommonFunctions.FmtTime(dr55[0]["Break1End"].ToString());
						lunchEnd = dtt.Date.ToString("yyyy-MM-dd") + " " + holidaystart.ToString();

						if (decimal.Parse(dr55[0]["Break1End"].ToString()) < decimal.Parse(dr55[0]["Break1Begun"].ToString()))
						{
							DateTime nextDay = DateTime.Parse(lunchEnd);
							nextDay = nextDay.AddDays(1);
							lunchEnd = nextDay.ToString("yyyy-MM-dd HH:mm:ss");
						}

						// glating is the scheduled Break 1 length in minutes. ggating keeps that
						// value for the excess-lunch comparison, because glating is later reused
						// for the actual break.
						glating = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(lunchStart), DateTime.Parse(lunchEnd), FirstDayOfWeek.System, FirstWeekOfYear.System);

						ggating = glating;
						// lunTime is the minimum break charged when both a lunch-out and a
						// lunch-in exist.
						lunTime = CommonFunctions.GetTotMin(dr55[0]["Break1Duration"].ToString().Trim()) + CommonFunctions.GetTotMin(dr55[0]["Break2Duration"].ToString().Trim());
						// shiftDuration is the scheduled length in minutes. Example: 09:00 to
						// 18:00 gives 540. It feeds overtime formula 2.
						shiftDuration = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(shiftStart), DateTime.Parse(shiftEnd), FirstDayOfWeek.System, FirstWeekOfYear.System);

						#region "Break Timing"

						//Break 1
						holidaystart = CommonFunctions.FmtTime(dr55[0]["Break1Begun"].ToString());
						lunchStart = dtt.Date.ToString("yyyy-MM-dd") + " " + holidaystart.ToString();
						BK1beg = DateTime.Parse(lunchStart);
						try
						{
							// ":" is turned into "." before FmtTime, which suggests FmtTime
							// expects a dotted hours.minutes value. A failure is logged and
							// treated as zero tolerance.
							holidaystart = CommonFunctions.FmtTime(dr55[0]["MaxEarlyComming2"].ToString().Replace(":", "."));
						}
						catch (Exception ex)
						{
							ThirtPartyApi.insert_Error("Process_Data:get shift", ex.Message.ToString(), con);
							holidaystart = CommonFunctions.FmtTime("0.00");
						}

						BK1beg = BK1beg.AddHours(-Double.Parse(holidaystart.ToString().Trim().Substring(0, 2)));
						BK1beg = BK1beg.AddMinutes(-Double.Parse(holidaystart.ToString().Trim().Substring(3, 2)));

						holidaystart = CommonFunctions.FmtTime(dr55[0]["Break1End"].ToString());
						lunchEnd = dtt.Date.ToString("yyyy-MM-dd") + " " + holidaystart.ToString();
						BK1end = DateTime.Parse(lunchEnd);
						try
						{
							holidaystart = CommonFunctions.FmtTime(dr55[0]["MaxLateGoing2"].ToString().Replace(":", "."));
						}
						catch (Exception)
						{
							holidaystart = CommonFunctions.FmtTime("0.00");
						}
						BK1end = BK1end.AddHours(Double.Parse(holidaystart.ToString().Trim().Substring(0, 2)));
						BK1end = BK1end.AddMinutes(Double.Parse(holidaystart.ToString().Trim().Substring(3, 2)));

						//Break 2
						holidaystart = CommonFunctions.FmtTime(dr55[0]["Break2Begun"].ToString());
						s5 = holidaystart;
						lunchStart = dtt.Date.ToString("yyyy-MM-dd") + " " + holidaystart.ToString();
						BK2beg = DateTime.Parse(lunchStart);
						try
						{
							holidaystart = CommonFunctions.FmtTime(dr55[0]["MaxEarlyComming2"].ToString().Replace(":", "."));
						}
						catch (Exception)
						{
							holidaystart = CommonFunctions.FmtTime("0.00");
						}

						// From here on, lunchStart and lunchEnd hold only "HH:mm" of the widened
						// Break 1 window, not full timestamps. The lunch-deduction code parses
						// them with TimeSpan, and the saved LunchStartTime and LunchEndTime use
						// this form.
						lunchStart = BK1beg.ToString("HH:mm");
						lunchEnd = BK1end.ToString("HH:mm");

						BK2beg = BK2beg.AddHours(-Double.Parse(holidaystart.ToString().Trim().Substring(0, 2)));
						BK2beg = BK2beg.AddMinutes(-Double.Parse(holidaystart.ToString().Trim().Substring(3, 2)));

						holidaystart = CommonFunctions.FmtTime(dr55[0]["Break2End"].ToString());
						// s5 and s11 hold the Break 2 start and end as "HH:mm". The
						// lunch-deduction code uses them as minute offsets that widen the lunch
						// punch window.
						s11 = holidaystart;
						try { holidaystart = CommonFunctions.FmtTime(dr55[0]["MaxLateGoing2"].ToString().Replace(":", ".")); }
						catch (Exception) { holidaystart = CommonFunctions.FmtTime("0.00"); }
						BK2end = DateTime.Parse(dtt.Date.ToString("yyyy-MM-dd") + " " + s11);
						BK2end = BK2end.AddHours(Double.Parse(holidaystart.Trim().Substring(0, 2)));
						BK2end = BK2end.AddMinutes(Double.Parse(holidaystart.Trim().Substring(3, 2)));

						#endregion
					}
					#endregion

					#region For In/Out Time

					DataTable dt1 = null;
					// With ShortLeave on, intime comes only from In machines and outtime from Out
					// machines. The Out-machine time replaces outtime only when it is later than
					// the in time.
					if (chk_shiftname == true)
					{
						dt1 = Database.ExecuteTextDataTable(con, "select min(punchdatetime) as intime,max(punchdatetime) as outtime, max(IsManual) as IsManual,isnull(max(remark ),'') as remark1 from Tran_MachineRawPunch where cardno ='" + cardNo + "'" +
							" and  punchdatetime between '" + Odatetime.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + Idatetime.ToString("MMM dd yyyy HH:mm:ss") + "'  " + fsql + "   and MachineNo in(select  Distinct  MachineNo  from  mst_machineType1 where in_Out in('In') )");

						DataTable dta = Database.ExecuteTextDataTable(con, "select min(punchdatetime) as intime,  max(punchdatetime) as outtime,max(IsManual) as IsManual,isnull(max(remark ),'') as remark1 from Tran_MachineRawPunch where cardno ='" + cardNo + "' and punchdatetime between '" + Odatetime.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + Idatetime.ToString("MMM dd yyyy HH:mm:ss") + "'  " + fsql + "  and MachineNo in (select  Distinct  MachineNo " +
							" from mst_machineType1 where in_Out in ('Out'))");
						if (dt1.Rows[0]["intime"] != DBNull.Value && dta.Rows[0]["outtime"] != DBNull.Value)
						{
							if (DateTime.Parse(dt1.Rows[0]["intime"].ToString()) < DateTime.Parse(dta.Rows[0]["outtime"].ToString()))
							{
								dt1.Rows[0]["outtime"] = dta.Rows[0]["outtime"];
							}
						}
					}
					else if (dt3.Rows[0]["IsAutoShift"].ToString().Trim() == "True")
					{
						dt1 = Database.ExecuteTextDataTable(con, "select min(punchdatetime) as intime, max(punchdatetime) as outtime,max(IsManual) as IsManual,isnull(max(remark ),'') as remark1 from Tran_MachineRawPunch where cardno ='" + cardNo + "'" +
								" and  punchdatetime between '" + Odatetime.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + Idatetime.ToString("MMM dd yyyy HH:mm:ss") + "'  " + fsql);
					}
					else
					{
						dt1 = Database.ExecuteTextDataTable(con, "select min(punchdatetime) as intime, max(punchdatetime) as outtime,max(IsManual) as IsManual,isnull(max(remark ),'') as remark1 from Tran_MachineRawPunch where cardno ='" + cardNo + "' and punchdatetime between '" + Odatetime.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + Idatetime.ToString("MMM dd yyyy HH:mm:ss") + "'  " + fsql);
					}

					try
					{
						string hf1 = "NULL";
						punchForAttend = "";

						// All 16 punch columns are cleared first, so a day that now has fewer
						// punches keeps no stale values.
						Database.ExecuteText(con, "Update Tran_Attendance Set Punch1=" + hf1 + ",Punch2=" + hf1 + "" +
								" ,Punch3=" + hf1 + "" +
								" ,Punch4=" + hf1 + "" +
								",Punch5=" + hf1 + "" +
								" ,Punch6=" + hf1 + "" +
								",Punch7=" + hf1 + "" +
								",Punch8=" + hf1 + "" +
								"  ,Punch9=" + hf1 + "" +
								",Punch10=" + hf1 + "" +
								" ,Punch11=" + hf1 + "" +
								" ,Punch12=" + hf1 + "" +
								" ,Punch13=" + hf1 + "" +
								",Punch14=" + hf1 + "" +
								" ,Punch15=" + hf1 + "" +
								" ,Punch16=" + hf1 + "" +
								"        where RowId=" + dt.Rows[i]["RowId"] + "");

						if (dt1.Rows[0]["intime"] != DBNull.Value)
						{
							DataTable dtPunch = Database.ExecuteTextDataTable(con, "select  Distinct   punchdatetime as   punchdatetime1   from Tran_MachineRawPunch where cardno ='" + cardNo + "'" +
							" and punchdatetime between '" + Odatetime.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + Idatetime.ToString("MMM dd yyyy HH:mm:ss") + "'  " + fsql + " order by  punchdatetime");
							String sqlQuery = "";
							if (dtPunch.Rows.Count > 0)
							{
								// Neighbouring punches closer together than DuplidatePunchMin are
								// treated as one. The later punch is removed and h steps back so
								// the same punch is compared with the next one. Comparing by time
								// of day gives a negative gap across midnight, so such pairs are
								// kept.
								for (int h = 0; h < dtPunch.Rows.Count - 1; h++)
								{
									try
									{
										String ptv1 = "";
										try
										{
											ptv1 = dt3.Rows[0]["DuplidatePunchMin"].ToString().Replace(".", ":");
										}
										catch (Exception)
										{
											ptv1 = "00:01";
										}
										// Example: with DuplidatePunchMin 00.05, punches at 09:00
										// and 09:03 (gap 3 < 5) keep only 09:00.
										TimeSpan ts = TimeSpan.Parse(DateTime.Parse(dtPunch.Rows[h]["punchdatetime1"].ToString()).ToString("HH:mm:ss"));
										TimeSpan tsd = TimeSpan.Parse(DateTime.Parse(dtPunch.Rows[h + 1]["punchdatetime1"].ToString()).ToString("HH:mm:ss"));
										TimeSpan dts = TimeSpan.Parse(ptv1);
										int gt1 = dts.Hours * 60 + dts.Minutes;
										int g = ts.Hours * 60 + ts.Minutes;
										int gg = tsd.Hours * 60 + tsd.Minutes;
										if ((gg - g) < gt1 && ((gg - g) > -1))
										{
											DataRow row = dtPunch.Rows[h + 1];
											dtPunch.Rows.Remove(row);
											dtPunch.AcceptChanges();
											h = h - 1;
										}
									}
									catch (Exception)
									{ }
								}
								String sqPunch = " Update Tran_Attendance Set ";
								for (int x = 0; x <= dtPunch.Rows.Count - 1; x++)
								{
									punchForAttend = punchForAttend + DateTime.Parse(dtPunch.Rows[x]["punchdatetime1"].ToString()).ToString("HH:mm") + " ";
									// There are only 16 punch columns. With more than 16 punches,
									// the first 15 are stored and slot 16 gets the last punch, so
									// the final out is never lost.
									if (dtPunch.Rows.Count > 16)
									{
										if (x < 15)
										{
											sqPunch = sqPunch + " punch" + (x + 1).ToString() + "='" + DateTime.Parse(dtPunch.Rows[x]["punchdatetime1"].ToString()).ToString("yyyy-MM-dd HH:mm") + "',";
										}
										else if (x == 15)
										{
											sqPunch = sqPunch + " punch" + (x + 1).ToString() + "='" + DateTime.Parse(dtPunch.Rows[dtPunch.Rows.Count - 1]["punchdatetime1"].ToString()).ToString("yyyy-MM-dd HH:mm") + "',";
										}
									}
									else
									{
										if (x < 16)
										{
											sqPunch = sqPunch + " punch" + (x + 1).ToString() + "='" + DateTime.Parse(dtPunch.Rows[x]["punchdatetime1"].ToString()).ToString("yyyy-MM-dd HH:mm") + "',";
										}
									}
								}
								// This strips the trailing comma of the SET list. If dtPunch had
								// no rows, sqlQuery stays empty and the execute below fails inside
								// the swallowed try.
								sqlQuery = sqPunch.Remove((sqPunch.Length) - 1, 1) + "  where RowId=" + dt.Rows[i]["RowId"] + "  ";
								sqlQuery += " ";
							}

							Database.ExecuteText(con, sqlQuery);
						}
					}
					catch (Exception)
					{
					}

					logs = "";
					if (dt1.Rows[0]["intime"] != DBNull.Value)
					{
						remark = dt1.Rows[0]["remark1"].ToString();
						// The remark is cut to 40 characters only when it is longer than 45.
						// Remarks of 41 to 45 characters pass through unchanged.
						if (remark.Length > 45)
						{
							remark = remark.Substring(0, 40);
						}

						I = DateTime.Parse(dt1.Rows[0]["intime"].ToString()).ToString("yyyy-MM-dd HH:mm");

						// One punch, or first and last punches at the same instant, counts as a
						// missed out punch.
						if (DateTime.Parse(dt1.Rows[0]["intime"].ToString()) != DateTime.Parse(dt1.Rows[0]["outtime"].ToString()))
						{
							Out1 = DateTime.Parse(dt1.Rows[0]["outtime"].ToString()).ToString("yyyy-MM-dd HH:mm");

							TimeSpan IT1 = TimeSpan.Parse(I.Substring(11, 5));
							TimeSpan TO1 = TimeSpan.Parse(Out1.Substring(11, 5));
							if (TO1 >= IT1)
							{
								String tohau = dt3.Rows[0]["DuplidatePunchMin"].ToString().Replace(".", ":");
								TimeSpan dtpunch = TimeSpan.Parse(tohau);
								int intpunch = dtpunch.Hours * 60 + dtpunch.Minutes;

								int ot_st = IT1.Hours * 60 + IT1.Minutes;
								int ot_ed = TO1.Hours * 60 + TO1.Minutes;

								// Times are compared by time of day only. An in and out within
								// DuplidatePunchMin of each other, for example 09:00 and 09:02
								// with a 5-minute limit, count as a single punch.
								if (ot_ed - ot_st <= intpunch)
								{
									Out1 = "null";
									ERR = "Mis Punch";
								}
							}
						}
						else
						{
							Out1 = "null";
							ERR = "Mis Punch";
						}
					}

					// With only two punches tracked, the last punch moves to the final-out slot O
					// and Out1 is left empty. In2 is never set in this method, so this always runs
					// when an out exists.
					if (O == "null" && Out1 != "null" && In2 == "null")
					{
						O = Out1;
						Out1 = "null";
					}

					#endregion

					#region Working Hours & Working Duration According To isAuto Shift

					int lunchDeduct = 0;
					string lunchin = "";
					if (dt3.Rows[0]["IsAutoShift"].ToString().Trim() == "True")
					{
						if (valHlf1.Trim() == "OFF")
						{
							if (dtshiftinaday.Rows.Count > 0)
							{
								// Both branches read WorkHrCalc from the chosen shift dr55. 1 sums
								// paired punches, 2 deducts lunch only when it runs over, and 3
								// always deducts lunch.
								lunchin = dr55[0]["WorkHrCalc"].ToString();
							}
						}
						else
						{
							if (dtshiftinaday.Rows.Count > 0)
							{
								lunchin = dr55[0]["WorkHrCalc"].ToString();
							}
						}
					}
					else
					{
						if (valHlf1.Trim() == "OFF")
						{
							if (dtshiftinaday.Rows.Count > 0)
							{
								lunchin = dr55[0]["WorkHrCalc"].ToString();
							}
						}
						else
						{
							if (dtshiftinaday.Rows.Count > 0)
							{
								lunchin = dr55[0]["WorkHrCalc"].ToString();
							}
						}
					}

					// RequiredPunch 0 or 1 fills a missing in or out from the shift times. A lone
					// punch after shift end becomes the out, and the shift start becomes the in.
					if ((dt3.Rows[empRow]["Requiredpunch"].ToString().Trim()).Equals("0") || (dt3.Rows[empRow]["Requiredpunch"].ToString().Trim()).Equals("1"))
					{
						if (I == "null")
						{
							I = shiftStart;
							O = shiftEnd;
						}
						if (I != "null" && O == "null")
						{
							if (DateTime.Parse(I) > DateTime.Parse(shiftEnd))
							{
								O = I;
								I = shiftStart;
							}
							else
							{
								O = shiftEnd;
							}
						}
					}

					if (lunchin == "1")
					{
						try
						{
							Int64 totalhours = 0;
							DataTable dt5dd = Database.ExecuteTextDataTable(con, "select Distinct left(convert(varchar,PunchDatetime,120),16) as  punchdatetime   from Tran_MachineRawPunch where cardno ='" + cardNo + "'" + " and punchdatetime between '" + Odatetime.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + Idatetime.ToString("MMM dd yyyy HH:mm:ss") + "'" + " Order by  punchdatetime ");
							if (dt5dd.Rows.Count > 0)
							{
								if (dt5dd.Rows.Count >= 2)
								{
									for (int h5 = 0; h5 < dt5dd.Rows.Count - 1; h5++)
									{
										try
										{
											String ptv1d = "";
											try
											{
												ptv1d = dtshiftinaday.Rows[0]["DuplidatePunchMin"].ToString().Replace(".", ":");
											}
											catch (Exception)
											{
												ptv1d = "00:01";
											}
											TimeSpan tsd1 = TimeSpan.Parse(DateTime.Parse(dt5dd.Rows[h5]["punchdatetime"].ToString()).ToString("HH:mm:ss"));
											TimeSpan tsd12 = TimeSpan.Parse(DateTime.Parse(dt5dd.Rows[h5 + 1]["punchdatetime"].ToString()).ToString("HH:mm:ss"));
											TimeSpan dts1 = TimeSpan.Parse(ptv1d);
											int gt11 = dts1.Hours * 60 + dts1.Minutes;
											int g1d = tsd1.Hours * 60 + tsd1.Minutes;
											int gg1 = tsd12.Hours * 60 + tsd12.Minutes;
											if ((gg1 - g1d) < gt11 && ((gg1 - g1d) > -1))
											{
												DataRow row = dt5dd.Rows[h5 + 1];
												dt5dd.Rows.Remove(row);
												dt5dd.AcceptChanges();
												h5 = h5 - 1;
											}
										}
										catch (Exception)
										{ }
									}

									// Punches are paired in order as in/out: (0,1), (2,3) and so
									// on. An odd leftover punch is ignored. Example: 09:00, 13:00,
									// 13:30, 18:00 gives 240 + 270 = 510 minutes.
									for (int i55 = 0; i55 < dt5dd.Rows.Count - 1; i55 = i55 + 2)
									{
										String ptv1dd = "";
										try
										{
											ptv1dd = dtshiftinaday.Rows[0]["DuplidatePunchMin"].ToString().Replace(".", ":");
										}
										catch (Exception)
										{
											ptv1dd = "00:01";
										}
										TimeSpan tsd1dd = TimeSpan.Parse(DateTime.Parse(dt5dd.Rows[i55]["punchdatetime"].ToString()).ToString("HH:mm:ss"));
										TimeSpan tsd75 = TimeSpan.Parse(DateTime.Parse(dt5dd.Rows[i55 + 1]["punchdatetime"].ToString()).ToString("HH:mm:ss"));
										TimeSpan dts1dd = TimeSpan.Parse(ptv1dd);
										int gt11dd = dts1dd.Hours * 60 + dts1dd.Minutes;
										int g1ddad = tsd1dd.Hours * 60 + tsd1dd.Minutes;
										int gg1ddad = tsd75.Hours * 60 + tsd75.Minutes;
										// When a pair is closer than the duplicate limit, its
										// minutes still count, and the index moves one extra step
										// so the next pair starts one row later.
										if ((gg1ddad - g1ddad) < gt11dd && ((gg1ddad - g1ddad) > 0))
										{
											totalhours = totalhours + DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(DateTime.Parse(dt5dd.Rows[i55]["punchdatetime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss")), DateTime.Parse(DateTime.Parse(dt5dd.Rows[i55 + 1]["punchdatetime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss")), FirstDayOfWeek.System, FirstWeekOfYear.System);
											i55 = i55 + 1;
										}
										else
										{
											totalhours = totalhours + DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(DateTime.Parse(dt5dd.Rows[i55]["punchdatetime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss")), DateTime.Parse(DateTime.Parse(dt5dd.Rows[i55 + 1]["punchdatetime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss")), FirstDayOfWeek.System, FirstWeekOfYear.System);
										}
									}
								}
							}
							WorkingDur = totalhours;
							WorkingDur = WorkingDur + lunchDeduct;
						}
						catch (Exception)
						{
						}
					}

					if (lunchin == "3")
					{
						if (O != "null")
						{
							try
							{
								WorkingDur = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(I), DateTime.Parse(O), FirstDayOfWeek.System, FirstWeekOfYear.System);
							}
							catch (Exception)
							{ }
						}

						try
						{
							if (dt3.Rows[0]["LunchDeductAccordingtopunch"].ToString() == "1")
							{
								TimeSpan bk11 = TimeSpan.Parse(lunchStart);
								TimeSpan bk21 = TimeSpan.Parse(lunchEnd);
								// When the break crosses midnight, Subtract gives a negative span,
								// and its hours and minutes come out negative.
								lunchDeduct = bk21.Subtract(bk11).Hours * 60 + bk21.Subtract(bk11).Minutes;
								int var_tot12 = TimeSpan.Parse(s5).Hours * 60 + TimeSpan.Parse(s5).Minutes;
								int var_tot11 = TimeSpan.Parse(s11).Hours * 60 + TimeSpan.Parse(s11).Minutes;
								DateTime date1 = DateTime.Parse(shiftStart);
								DateTime time1 = DateTime.Parse(date1.ToString("yyyy-MM-dd") + " " + lunchStart);
								DateTime l2 = time1.AddMinutes(-var_tot12);
								DateTime date2 = DateTime.Parse(shiftEnd);
								DateTime time2 = DateTime.Parse(date2.ToString("yyyy-MM-dd") + " " + lunchEnd);
								DateTime l1 = time2.AddMinutes(var_tot11);

								DataTable dta1 = Database.ExecuteTextDataTable(con, "select min(punchdatetime) as intime, max(punchdatetime) as outtime,max(IsManual) as IsManual,isnull(max(remark ),'') as remark1 from Tran_MachineRawPunch where cardno ='" + cardNo + "'" +
											" and  punchdatetime between '" + l2.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + l1.ToString("MMM dd yyyy HH:mm:ss") + "'   ");
								if (dta1.Rows[0]["intime"] != DBNull.Value)
								{
									if (DateTime.Parse(dta1.Rows[0]["intime"].ToString()) != DateTime.Parse(dta1.Rows[0]["outtime"].ToString()))
									{
										TimeSpan ittm = TimeSpan.Parse(DateTime.Parse(dta1.Rows[0]["intime"].ToString()).ToString("HH:mm"));
										TimeSpan otttm = TimeSpan.Parse(DateTime.Parse(dta1.Rows[0]["outtime"].ToString()).ToString("HH:mm"));
										int total = otttm.Subtract(ittm).Hours * 60 + otttm.Subtract(ittm).Minutes;
										// When punches inside the lunch window cover more than the
										// scheduled break, lunchDeduct becomes only the overrun.
										// Example: a 60-minute scheduled break and punches 75
										// minutes apart give a deduction of 15.
										if (total > lunchDeduct)
										{
											lunchDeduct = total - lunchDeduct;
										}
									}
								}
								if (WorkingDur > lunchDeduct)
								{
									if (lunchDeduct > 0)
									{
										WorkingDur = WorkingDur - lunchDeduct;
									}
								}
							}
							else
							{
								TimeSpan bk11 = TimeSpan.Parse(lunchStart);
								TimeSpan bk21 = TimeSpan.Parse(lunchEnd);
								lunchDeduct = bk21.Subtract(bk11).Hours * 60 + bk21.Subtract(bk11).Minutes;

								if (WorkingDur > lunchDeduct)
								{
									if (lunchDeduct > 0)
									{
										WorkingDur = WorkingDur - lunchDeduct;
									}
								}
							}
						}
						catch (Exception)
						{
						}
					}

					if (lunchin == "2")
					{
						if (O != "null")
						{
							try
							{
								WorkingDur = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(I), DateTime.Parse(O), FirstDayOfWeek.System, FirstWeekOfYear.System);
							}
							catch (Exception)
							{ }
						}
						try
						{
							// WorkHrCalc 2 subtracts only the lunch time beyond the scheduled
							// break, and only when LunchDeduct_lunchbreakexceeds is 1.
							if (dt3.Rows[0]["LunchDeduct_lunchbreakexceeds"].ToString() == "1")
							{
								TimeSpan bk11 = TimeSpan.Parse(lunchStart);
								TimeSpan bk21 = TimeSpan.Parse(lunchEnd);
								lunchDeduct = bk21.Subtract(bk11).Hours * 60 + bk21.Subtract(bk11).Minutes;
								int var_tot12 = TimeSpan.Parse(s5).Hours * 60 + TimeSpan.Parse(s5).Minutes;
								int var_tot11 = TimeSpan.Parse(s11).Hours * 60 + TimeSpan.Parse(s11).Minutes;
								DateTime date1 = DateTime.Parse(shiftStart);
								DateTime time1 = DateTime.Parse(date1.ToString("yyyy-MM-dd") + " " + lunchStart);
								DateTime l2 = time1.AddMinutes(-var_tot12);
								DateTime date2 = DateTime.Parse(shiftEnd);
								DateTime time2 = DateTime.Parse(date2.ToString("yyyy-MM-dd") + " " + lunchEnd);
								DateTime l1 = time2.AddMinutes(var_tot11);
								DataTable dta1 = Database.ExecuteTextDataTable(con, "select min(punchdatetime) as intime, max(punchdatetime) as outtime,max(IsManual) as IsManual,isnull(max(remark ),'') as remark1 from Tran_MachineRawPunch where cardno ='" + cardNo + "'" +
											" and  punchdatetime between '" + l2.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + l1.ToString("MMM dd yyyy HH:mm:ss") + "'   ");
								if (dta1.Rows[0]["intime"] != DBNull.Value)
								{
									if (DateTime.Parse(dta1.Rows[0]["intime"].ToString()) != DateTime.Parse(dta1.Rows[0]["outtime"].ToString()))
									{
										TimeSpan ittm = TimeSpan.Parse(DateTime.Parse(dta1.Rows[0]["intime"].ToString()).ToString("HH:mm"));
										TimeSpan otttm = TimeSpan.Parse(DateTime.Parse(dta1.Rows[0]["outtime"].ToString()).ToString("HH:mm"));
										int total = otttm.Subtract(ittm).Hours * 60 + otttm.Subtract(ittm).Minutes;
										if (total > lunchDeduct)
										{
											lunchDeduct = total - lunchDeduct;
											if (WorkingDur > lunchDeduct)
											{
												if (lunchDeduct > 0)
												{
													WorkingDur = WorkingDur - lunchDeduct;
												}
											}
										}
									}
								}
							}
						}
						catch (Exception)
						{ }
					}
					#endregion

					#region set status values if Absent,Present Halfday,Off Day
					// A week-off day with punches becomes POW, and its hours are recomputed from
					// the raw in and out, replacing any lunch-adjusted value.
					if (valHlf1 == "OFF")
					{
						WoValue = 1;
						outday = "WO";
						if (I != "null")
						{
							outday = "POW";
							if (O != "null")
							{
								WorkingDur = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(I), DateTime.Parse(O), FirstDayOfWeek.System, FirstWeekOfYear.System);
								if (In2 != "null")
								{
									glating = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(Out1), DateTime.Parse(In2), FirstDayOfWeek.System, FirstWeekOfYear.System);
									if (glating < lunTime)
									{
										glating = lunTime;
									}
									WorkingDur = WorkingDur - glating;
								}
							}
						}
					}
					else if (I != "null")
					{
						if (I != "null" && O == "null")
						{
							EarlyArrival = 0;
							outday = "P";
							PresentValue = 1;
							Int64 sqlLate = 0;
							// This condition is always true, because a value cannot equal both
							// "IGN" and "OFF".
							if (valHlf1 != "IGN" || valHlf1 != "OFF")
							{
								// A positive difference means the in punch came before shift
								// start. Example: in 08:50 against a 09:00 start gives
								// EarlyArrival 10. Lateness is recorded only when it exceeds the
								// LateHour grace.
								sqlLate = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(I), DateTime.Parse(shiftStart), FirstDayOfWeek.Monday, FirstWeekOfYear.System);
								if (sqlLate > 0)
								{
									EarlyArrival = sqlLate;
								}
								else if (Math.Abs(sqlLate) > CommonFunctions.GetTotMin(dt3.Rows[0]["LateHour"].ToString()))
								{
									LateArrival = Math.Abs(sqlLate);
								}
							}
						}

						if (O != "null" && I != "null")
						{
							Int64 sqlLate = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(I), DateTime.Parse(shiftStart), FirstDayOfWeek.Monday, FirstWeekOfYear.System);
							if (sqlLate > 0)
							{
								EarlyArrival = sqlLate;
							}
							if (In2 != "null")
							{
								glating = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(Out1), DateTime.Parse(In2), FirstDayOfWeek.System, FirstWeekOfYear.System);
								if (glating < lunTime)
								{
									glating = lunTime;
								}
								WorkingDur = WorkingDur - glating;
							}
						}

						try
						{
							string pp = dt3.Rows[0]["PresentDuration"].ToString();
							string gh = dt3.Rows[0]["HalfDayWorkHour"].ToString();
							string ga = dt3.Rows[0]["HalfDayAbsentHour"].ToString();
							// gh is overwritten with HalfDayAbsentHour, so HalfDayWorkHour is
							// never used and halfdayhour equals halfdayabsenthour.
							gh = ga;
							gh = gh.Replace(".", ":");
							ga = ga.Replace(".", ":");
							pp = pp.Replace(".", ":");
							TimeSpan ts = TimeSpan.Parse(gh);
							int halfdayabsenthour = 0;
							TimeSpan tabs = TimeSpan.Parse(ga);
							halfdayabsenthour = tabs.Hours * 60 + tabs.Minutes;
							int halfdayhour = ts.Hours * 60 + ts.Minutes;
							TimeSpan tspre = TimeSpan.Parse(pp);
							int presenthour = tspre.Hours * 60 + tspre.Minutes;

							// These checks run in order and later ones win. At least presenthour
							// gives P. Less than presenthour gives P/2, so exactly presenthour
							// stays P. Below halfdayabsenthour gives A. Example: with
							// PresentDuration 08:00 and HalfDayAbsentHour 04:00, 300 minutes gives
							// P/2 and 200 minutes gives A.
							if (WorkingDur >= presenthour && valHlf1 != "OFF")
							{
								outday = "P";
								PresentValue = 1;
								AbsentValue = 0;
							}
							if ((WorkingDur < presenthour) && (presenthour >= halfdayhour) && (halfdayhour >= 0 && valHlf1 != "OFF"))
							{
								outday = "P/2";
								PresentValue = 0.5;
								AbsentValue = 0.5;
							}

							if ((WorkingDur < halfdayabsenthour) && valHlf1 != "OFF")
							{
								outday = "A";
								PresentValue = 0;
								AbsentValue = 1;
							}

							if (outday == "A")
							{
								ERR = "";
							}
						}
						catch (Exception)
						{
						}

						if (I != "null" && O == "null")
						{
							// absentonsinglePunch decides a lone in punch: 1 makes the day absent,
							// 2 makes it a half day, and anything else makes it present with the
							// remark MIS.
							if (dt3.Rows[0]["absentonsinglePunch"].ToString() == "1")
							{
								PresentValue = 0;
								AbsentValue = 1;
								outday = "A";
								ERR = "Due to Single Punch";
							}
							else if (dt3.Rows[0]["absentonsinglePunch"].ToString() == "2")
							{
								PresentValue = 0.5;
								AbsentValue = 0.5;
								outday = "P/2";
								ERR = "Due to Single Punch";
							}
							else
							{
								EarlyArrival = 0;
								outday = "P";
								ERR = "MIS";
								AbsentValue = 0;
								PresentValue = 1;
							}

							Int64 sqlLateSingle = 0;
							if (valHlf1 != "IGN")
							{
								sqlLateSingle = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(I), DateTime.Parse(shiftStart), FirstDayOfWeek.Monday, FirstWeekOfYear.System);
								if (sqlLateSingle > 0)
								{
									EarlyArrival = sqlLateSingle;
								}
								else if (Math.Abs(sqlLateSingle) > CommonFunctions.GetTotMin(dt3.Rows[0]["LateHour"].ToString()))
								{
									LateArrival = Math.Abs(sqlLateSingle);
								}
							}
						}
						else
						{
							#region "Missing IN or OUT"

							if (O != "null" && I != "null")
							{
								if (In2 != "null")
								{
									glating = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(Out1), DateTime.Parse(In2), FirstDayOfWeek.System, FirstWeekOfYear.System);
									if (glating < lunTime)
									{
										glating = lunTime;
									}
								}
							}

							// Late, early-leave, lunch and overtime figures are computed only when
							// worked minutes reach PresentDuration. Shorter days keep the status
							// set above.
							if (valHlf1 != "IGN" && WorkingDur >= CommonFunctions.GetTotMin(dt3.Rows[empRow]["PresentDuration"].ToString()))
							{
								if (In2 != "null" && Out1 != "null" && lunchStart != "null")
								{
									lunchEarly = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(Out1), DateTime.Parse(lunchStart), FirstDayOfWeek.System, FirstWeekOfYear.System);
									if (lunchEarly > 0)
									{
										LunchEarlyDeparture = lunchEarly;
									}
									lunchLate = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(lunchEnd), DateTime.Parse(In2), FirstDayOfWeek.System, FirstWeekOfYear.System);
									if (lunchLate > 0)
									{
										LunchLateArrival = lunchLate;
									}
									if (glating > ggating)
									{
										ExcLunchHr = glating - ggating;
									}
								}
								lateComing = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(I), DateTime.Parse(shiftStart), FirstDayOfWeek.System, FirstWeekOfYear.System);
								if (lateComing > 0)
								{
									EarlyArrival = lateComing;
								}
								else if (Math.Abs(lateComing) > CommonFunctions.GetTotMin(dt3.Rows[empRow]["latehour"].ToString()))
								{
									LateArrival = Math.Abs(lateComing);
								}

								earlyGoing = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(shiftEnd), DateTime.Parse(O), FirstDayOfWeek.System, FirstWeekOfYear.System);
								// Leaving before shift end is recorded only when it is more than
								// EarlyHour minutes early.
								if (earlyGoing < 0 && Math.Abs(earlyGoing) > CommonFunctions.GetTotMin(dt3.Rows[empRow]["EarlyHour"].ToString()))
								{
									EarlyDeparture = Math.Abs(earlyGoing);
								}
								outday = "P";
								PresentValue = 1;

								if (dt3.Rows[empRow]["OverTime"].ToString().Trim().ToUpper().Equals("TRUE"))
								{
									if (dt3.Rows[empRow]["otFormula"].ToString().Trim().Equals("1"))
									{
										// otFormula 1 counts minutes after shift end. Formula 2
										// counts worked minutes minus the scheduled length.
										// Formula 3 counts early arrival plus minutes after shift
										// end, minus excess lunch. A negative result is clamped to
										// 0.
										OTduration = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(shiftEnd), DateTime.Parse(O), FirstDayOfWeek.System, FirstWeekOfYear.System);
									}
									else if (dt3.Rows[empRow]["otFormula"].ToString().Trim().Equals("2"))
									{
										OTduration = WorkingDur - shiftDuration;
									}
									else if (dt3.Rows[empRow]["otFormula"].ToString().Trim().Equals("3"))
									{
										OTduration = EarlyArrival + DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(shiftEnd), DateTime.Parse(O), FirstDayOfWeek.System, FirstWeekOfYear.System) - ExcLunchHr;
									}
									if (OTduration < 0)
									{
										OTduration = 0;
									}
									// OtAmount equals minutes times otrate / 60. Example: 90
									// minutes at rate 120 gives 180.
									OtAmount = Double.Parse(OTduration.ToString()) * (Double.Parse(dt3.Rows[empRow]["otrate"].ToString()) / 60);
								}
							}
							#endregion
						}
					}
					#endregion

					#region Shift Timing Values
					ShiftStartTime = "";
					ShiftEndTime = "";
					LunchStartTime = "";
					LunchEndTime = "";
					try
					{
						if (valHlf1.Trim() != "OFF")
						{
							// The shift times are rewritten as MM/dd/yyyy HH:mm by fixed character
							// positions, so shiftStart and shiftEnd must be "yyyy-MM-dd HH:mm..."
							// at this point.
							ShiftStartTime = shiftStart.Substring(5, 2) + "/" + shiftStart.Substring(8, 2) + "/" + shiftStart.Substring(0, 4) + " " + shiftStart.Substring(11, 5);
							ShiftEndTime = shiftEnd.Substring(5, 2) + "/" + shiftEnd.Substring(8, 2) + "/" + shiftEnd.Substring(0, 4) + " " + shiftEnd.Substring(11, 5);
							// The lunch columns take their date from the shift end, with the
							// "HH:mm" lunch window appended after a double space.
							LunchStartTime = shiftEnd.Substring(5, 2) + "/" + shiftEnd.Substring(8, 2) + "/" + shiftEnd.Substring(0, 4) + "  " + lunchStart;
							LunchEndTime = shiftEnd.Substring(5, 2) + "/" + shiftEnd.Substring(8, 2) + "/" + shiftEnd.Substring(0, 4) + "  " + lunchEnd;
							ShiftStartTime = "'" + ShiftStartTime + "'";
							ShiftEndTime = "'" + ShiftEndTime + "'";
							LunchStartTime = "'" + LunchStartTime + "'";
							LunchEndTime = "'" + LunchEndTime + "'";
						}
						else
						{
							ShiftStartTime = "null";
							ShiftEndTime = "null";
							LunchStartTime = "null";
							LunchEndTime = "null";
						}
					}
					catch (Exception ex)
					{
						ThirtPartyApi.insert_Error("Process_Data line NO-2266 ", ex.Message.ToString(), con);
					}
					#endregion

					#region Two Shift In A Day
					try
					{
						if (dt3.Rows[0]["twoShiftinaday"].ToString().Trim() == "1")
						{
							// The CBK values take the first and last punch of each break window
							// for Break1in, Break1Out, Break2in and Break2Out.
							dtBreak1 = Database.ExecuteTextDataTable(con, "select min(punchdatetime) as intime, max(punchdatetime) as outtime from Tran_MachineRawPunch where cardno ='" + cardNo + "' and punchdatetime Between  '" + BK1beg.ToString() + "' and '" + BK1end.ToString() + "'");
							if (dtBreak1 != null && dtBreak1.Rows[0]["intime"] != DBNull.Value)
							{
								CBK1beg = DateTime.Parse(dtBreak1.Rows[0]["intime"].ToString());
								CBK1end = DateTime.Parse(dtBreak1.Rows[0]["outtime"].ToString());
								TimeSpan breakIn = TimeSpan.Parse(DateTime.Parse(dtBreak1.Rows[0]["intime"].ToString()).ToString("HH:mm:ss"));
								TimeSpan breakOut = TimeSpan.Parse(DateTime.Parse(dtBreak1.Rows[0]["outtime"].ToString()).ToString("HH:mm:ss"));
								int breakInMin = breakIn.Hours * 60 + breakIn.Minutes;
								int breakOutMin = breakOut.Hours * 60 + breakOut.Minutes;
								// gatePass is the minutes between the first and last punch in the
								// Break 1 window. Example: 13:05 to 13:50 gives 45. A negative
								// value, as across midnight, is clamped to 0.
								int gatePass = breakOutMin - breakInMin;
								if (gatePass <= 0)
								{
									gatePass = 0;
								}
								if (dtBreak1.Rows[0]["intime"].ToString() == dtBreak1.Rows[0]["outtime"].ToString())
								{
									Database.ExecuteText(con, "Update Tran_Attendance Set Break1Shiftin='" + dtBreak1.Rows[0]["intime"].ToString() + "' ,Break1in='" + CBK1beg.ToString("yyyy-MM-dd HH:mm") + "' ,mGatePass='" + gatePass.ToString() + "' where   RowId=" + dt.Rows[i]["RowId"]);
								}
								else
								{
									Database.ExecuteText(con, "Update Tran_Attendance Set Break1Shiftin='" + dtBreak1.Rows[0]["intime"].ToString() + "',Break1in='" + CBK1beg.ToString("yyyy-MM-dd HH:mm") + "' ,mGatePass='" + gatePass.ToString() + "' where   RowId=" + dt.Rows[i]["RowId"]);
									Database.ExecuteText(con, "Update Tran_Attendance Set Break1Shiftout='" + dtBreak1.Rows[0]["outtime"].ToString() + "',Break1Out='" + CBK1end.ToString("yyyy-MM-dd HH:mm") + "' , mGatePass='" + gatePass.ToString() + "' where   RowId=" + dt.Rows[i]["RowId"]);
								}
							}
						}
						if (dt3.Rows[0]["twoShiftinaday"].ToString().Trim() == "1")
						{
							dtBreak2 = Database.ExecuteTextDataTable(con, "select min(punchdatetime) as intime, max(punchdatetime) as outtime from Tran_MachineRawPunch where cardno ='" + cardNo + "' and punchdatetime Between  '" + BK2beg.ToString("yyyy-MM-dd HH:mm") + "' and '" + BK2end.ToString("yyyy-MM-dd HH:mm") + "'  " + fsql);
							if (dtBreak2.Rows[0]["intime"] != DBNull.Value)
							{
								CBK2beg = DateTime.Parse(dtBreak2.Rows[0]["intime"].ToString());
								CBK2end = DateTime.Parse(dtBreak2.Rows[0]["outtime"].ToString());
								if (dtBreak2.Rows[0]["intime"].ToString() == dtBreak2.Rows[0]["outtime"].ToString())
								{
									Database.ExecuteText(con, "Update Tran_Attendance Set Break2Shiftin='" + dtBreak2.Rows[0]["intime"].ToString() + "' ,Break2in='" + CBK2beg.ToString() + "' where   RowId=" + dt.Rows[i]["RowId"]);
								}
								else
								{
									Database.ExecuteText(con, "Update Tran_Attendance Set Break2Shiftin='" + dtBreak2.Rows[0]["intime"].ToString() + "' ,  Break2in='" + CBK2beg.ToString() + "' where   RowId=" + dt.Rows[i]["RowId"]);
									Database.ExecuteText(con, "Update Tran_Attendance Set Break2Shiftout='" + dtBreak2.Rows[0]["outtime"].ToString() + "' , Break2Out='" + CBK2end.ToString() + "' where   RowId=" + dt.Rows[i]["RowId"]);
								}
							}
						}
					}
					catch
					{
					}
					#endregion

					sqlIn1 = "";
					sqlOut2 = "";
					if (I != "null")
					{
						sqlIn1 = I;
						sqlIn1 = "'" + sqlIn1 + "'";
					}
					else
					{
						sqlIn1 = "null";
					}
					if (O != "null")
					{
						sqlOut2 = O;
						sqlOut2 = "'" + sqlOut2 + "'";
					}
					else
					{
						sqlOut2 = "null";
					}
					// Out1 is quoted only when it holds a timestamp. Otherwise it is written as
					// SQL null.
					if (Out1.Length > 5)
					{
						Out1 = "'" + Out1 + "'";
					}
					else
					{
						Out1 = "null";
					}
					// A day with no present, leave, holiday or week-off value is forced to count
					// as absent.
					if (LeaveValue == 0 && PresentValue == 0 && HolidayValue == 0 && WoValue == 0)
					{
						AbsentValue = 1;
					}
					TotalLoss = LateArrival + EarlyDeparture + LunchLateArrival + LunchEarlyDeparture;
					// From here on, these values carry their SQL quotes. Any Substring on them is
					// offset by one, for example I.Substring(12,5) is the HH:mm part.
					if (shiftStart != "null")
					{
						shiftStart = "'" + shiftStart + "'";
					}
					if (shiftEnd != "null")
					{
						shiftEnd = "'" + shiftEnd + "'";
					}
					if (lunchStart != "null")
					{
						lunchStart = "'" + lunchStart + "'";
					}
					if (lunchEnd != "null")
					{
						lunchEnd = "'" + lunchEnd + "'";
					}
					if (I != "null")
					{
						I = "'" + I + "'";
					}
					if (In2 != "null")
					{
						In2 = "'" + In2 + "'";
					}
					if (O != "null")
					{
						O = "'" + O + "'";
					}

					#region Late Arrival
					if (I != "null")
					{
						try
						{
							string shiftStartValue = shiftStart.Substring(1, shiftStart.Length - 2);
							string shiftStartHm = shiftStart.Substring(12, 5);
							string inHm = I.Substring(12, 5);
							string inValue = I.Substring(1, I.Length - 2);
							string lateHour = dt3.Rows[0]["LateHour"].ToString().Replace(".", ":");
							string earlyHour = dt3.Rows[0]["EarlyHour"].ToString().Replace(".", ":");
							// The whole grace in minutes is used, so only a grace of 00:00
							// disables late marking.
							int lateGrace = (int)TimeSpan.Parse(lateHour).TotalMinutes;
							int earlyGrace = TimeSpan.Parse(earlyHour).Minutes;
							if (inValue.Length > 10)
							{
								int lateMinutes = DateTime.Parse(inValue).Subtract(DateTime.Parse(shiftStartValue)).Minutes;
								// lateHours is multiplied by 60 only when it is positive. A
								// negative gap can leave LateArrival small, and it is then clamped
								// to 0.
								int lateHours = DateTime.Parse(inValue).Subtract(DateTime.Parse(shiftStartValue)).Hours;
								if (lateHours > 0)
								{
									lateHours *= 60;
								}
								lateMinutes += lateHours;
								LateArrival = lateMinutes;
								if (LateArrival < 0)
								{
									LateArrival = 0;
								}
							}
							if (lateGrace == 0)
							{
								LateArrival = 0;
							}
							// LateArrival is kept only when it is beyond the full grace in
							// minutes, and it is then recomputed from the clock times alone.
							// Example: grace 00:10 and in 09:25 against 09:00 gives 25.
							if (Convert.ToInt32(LateArrival) > Convert.ToInt32(TimeSpan.Parse(lateHour).Minutes) + TimeSpan.Parse(lateHour).Hours * 60)
							{
								LateArrival = TimeSpan.Parse(inHm).Subtract(TimeSpan.Parse(shiftStartHm)).Hours * 60 + TimeSpan.Parse(inHm).Subtract(TimeSpan.Parse(shiftStartHm)).Minutes;
							}
							else
							{
								LateArrival = 0;
							}
							if (earlyGrace == 0)
							{
								EarlyDeparture = 0;
							}
						}
						catch (Exception ex)
						{
							ThirtPartyApi.insert_Error("Process_Data line NO-2455 ", ex.Message.ToString(), con);
						}
					}
					#endregion

					#region Week Off
					if (valHlf1.Trim() == "OFF")
					{
						int offChkLate = 0;
						try
						{
							// chkativelate 0 turns a week-off day into a plain WO and moves any
							// worked minutes into overtime. Punches still change the status to
							// POW.
							offChkLate = int.Parse(dt3.Rows[0]["chkativelate"].ToString());
						}
						catch (Exception)
						{
						}
						if (offChkLate == 0)
						{
							LateArrival = 0;
							EarlyDeparture = 0;
							AbsentValue = 1;
							PresentValue = 0;
							WoValue = 1;
							OTduration = WorkingDur;
							OSduration = WorkingDur;
							outday = "WO";
							ERR = "Week OFF";
						}
						if (offChkLate == 1)
						{
							AbsentValue = 1;
						}
						if (I != "null")
						{
							outday = "POW";
						}
					}
					#endregion

					#region Holiday
					// checkHoliday is set to 1 before the loop, so this holiday block runs for
					// each day.
					if (checkHoliday == 1)
					{
						dt1 = Database.ExecuteTextDataTable(con, "SELECT holidaydate as holidayDate,Empid,IsAdjustment  from dbo.Mst_Holiday where convert(char(8),holidaydate,112)='" + dtt.ToString("yyyyMMdd") + "'");
						if (dt1.Rows.Count > 0)
						{
							isAdjustment = 0;
							try
							{
								DataTable dtholiday = Database.ExecuteTextDataTable(con, "Select  * from  dbo.Mst_Holiday  Where  cast(Empid as nvarchar(max)) like '%" + dt3.Rows[0]["Empid"].ToString() + "%'  and convert(char(8),holidaydate,112)='" + dtt.ToString("yyyyMMdd") + "'");
								if (dtholiday.Rows.Count > 0)
								{
									if (dtholiday.Rows[0]["IsAdjustment"].ToString() == "True" || dtholiday.Rows[0]["IsAdjustment"].ToString() == "1")
									{
										isAdjustment = 1;
									}
									else
									{
										isAdjustment = 0;
									}
									string[] holidayEmpIds = dtholiday.Rows[0]["empid"].ToString().Split(new[] { ',' }, StringSplitOptions.None);
									string stringToFind = dt3.Rows[0]["Empid"].ToString();
									string foundEmpId = Array.Find(holidayEmpIds, element => element == stringToFind);
									// isworkingholiday holds over to later days whenever it is not
									// reassigned.
									if (dt1.Rows.Count > 0 && dt3.Rows[0]["Empid"].ToString().Trim() == foundEmpId)
									{
										isworkingholiday = true;
									}
									else
									{
										isworkingholiday = false;
									}
								}
								else
								{
									isworkingholiday = false;
								}
							}
							catch (Exception)
							{
							}
						}
						else
						{
							isworkingholiday = false;
						}

						if (isworkingholiday)
						{
							HolidayValue = 1;
							AbsentValue = 0;
							outday = "HLD";
							ERR = "Holiday";
							if (I != "null")
							{
								HolidayValue = 1;
								PresentValue = 0;
								outday = "POH";
								ERR = "POH";
								if (O != "null")
								{
									try
									{
										WorkingDur = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(I), DateTime.Parse(O), FirstDayOfWeek.System, FirstWeekOfYear.System);
									}
									catch (Exception)
									{
									}
									if (In2 != "null")
									{
										glating = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(Out1), DateTime.Parse(In2), FirstDayOfWeek.System, FirstWeekOfYear.System);
										WorkingDur = WorkingDur - glating;
										if (dt3.Rows[empRow]["OverStay"].ToString().Trim().ToUpper().Equals("TRUE"))
										{
											OSduration = WorkingDur;
										}
										if (dt3.Rows[empRow]["OverTime"].ToString().Trim().ToUpper().Equals("TRUE"))
										{
											OTduration = WorkingDur;
											OtAmount = Double.Parse(OTduration.ToString()) * (Double.Parse(dt3.Rows[empRow]["otrate"].ToString()) / 60);
										}
									}
									if (WorkingDur > 0)
									{
										OTduration = WorkingDur;
									}
								}
							}
						}
					}
					#endregion

					#region Leave
					int leaveNotWo = 0;
					DataTable dtleave = null;
					DateTime leaveDate = DateTime.Parse(dt.Rows[i]["DateOffice"].ToString());
					// Only approved leave that covers this date matches, including leave that
					// crosses a year end. Only the first matching row is used.
					dtleave = Database.ExecuteTextDataTable(con, "select Paid,LeaveID,Dur2,b.LTypeCode,Dur1,Dur2,Dur4,Dur3,Holiday as isholiday,Weekoff as iswo from " +
								"  Mst_LeaveApplication ,Mst_LeaveType b Where    b.LeaveTypeId=Leaveid and  convert(char(10),Fromdate,112)" +
								" <='" + dtt.ToString("yyyyMMdd") + "' and  convert(char(10),Todate,112) >='" + dtt.ToString("yyyyMMdd") + "' and ApprovedStatus='Approved' and   year(Fromdate)<="
								+ leaveDate.Year.ToString() + "  and  year(Todate)>=" + leaveDate.Year.ToString() + "  ANd Empid=" +
								dt3.Rows[0]["empid"].ToString());
					if (dtleave.Rows.Count > 0)
					{
						// Leave keeps a holiday or week-off flag only when the leave type allows
						// it. Otherwise leave takes the place of the holiday or week off.
						if (dtleave.Rows[0]["isholiday"].ToString() == "True" && HolidayValue == 1)
						{
							HolidayValue = 1;
						}
						else
						{
							HolidayValue = 0;
						}
						if (dtleave.Rows[0]["iswo"].ToString() == "True" && WoValue == 1)
						{
							WoValue = 1;
						}
						else
						{
							leaveNotWo = 1;
							WoValue = 0;
						}
						if (dtleave.Rows[0]["Dur4"].ToString().Trim() == "Full Day")
						{
							LeaveValue = 1;
							AbsentValue = 0;
							PresentValue = 0;
							ERR = dtleave.Rows[0]["LTypeCode"].ToString();
							outday = dtleave.Rows[0]["LTypeCode"].ToString();
							try
							{
								Database.ExecuteTextDataTable(con, "Update Tran_attendance set LeaveValue=1,leaveamount=1,LeaveCode= '" + dtleave.Rows[0]["LTypeCode"].ToString().Replace("'", "''") + "' where RowID=" + dt.Rows[i]["RowId"].ToString());
							}
							catch (Exception)
							{
							}
						}
						// The duration checks are independent. When more than one matches, the
						// last one wins and each writes its own LeaveValue update.
						if (dtleave.Rows[0]["Dur2"].ToString().Trim() == "Half Day")
						{
							LeaveValue = 0.5;
							if (I == "null")
							{
								AbsentValue = 0.5;
								PresentValue = 0;
								ERR = "A-" + dtleave.Rows[0]["LTypeCode"].ToString();
								outday = "A-" + dtleave.Rows[0]["LTypeCode"].ToString();
								valHlf2 = outday;
							}
							else
							{
								AbsentValue = 0;
								PresentValue = 0.5;
								ERR = "P/2-" + dtleave.Rows[0]["LTypeCode"].ToString();
								outday = "P/2-" + dtleave.Rows[0]["LTypeCode"].ToString();
								valHlf2 = outday;
							}
							try
							{
								Database.ExecuteTextDataTable(con, "Update Tran_attendance set LeaveValue=.5,leaveamount=.5,LeaveCode= '" + dtleave.Rows[0]["LTypeCode"].ToString().Replace("'", "''") + "' where RowID=" + dt.Rows[i]["RowId"].ToString());
							}
							catch (Exception)
							{
							}
						}
						if (dtleave.Rows[0]["Dur1"].ToString().Trim() == "Quarter")
						{
							if (I == "null")
							{
								LeaveValue = 0.25;
								AbsentValue = 0.75;
								PresentValue = 0;
								ERR = "A-" + dtleave.Rows[0]["LTypeCode"].ToString();
								outday = "A-" + dtleave.Rows[0]["LTypeCode"].ToString();
								valHlf2 = outday;
							}
							else
							{
								LeaveValue = 0.25;
								AbsentValue = 0;
								PresentValue = 0.75;
								ERR = "P-" + dtleave.Rows[0]["LTypeCode"].ToString();
								outday = "P-" + dtleave.Rows[0]["LTypeCode"].ToString();
								valHlf2 = outday;
							}
							try
							{
								Database.ExecuteTextDataTable(con, "Update Tran_attendance set LeaveValue=" + LeaveValue.ToString() + ", leaveamount=" + LeaveValue.ToString() + ",LeaveCode= '" + dtleave.Rows[0]["LTypeCode"].ToString().Replace("'", "''") + "' where RowID=" + dt.Rows[i]["RowId"].ToString());
							}
							catch (Exception)
							{
							}
						}
						if (dtleave.Rows[0]["Dur3"].ToString().Trim() == "Three Fourth")
						{
							if (I == "null")
							{
								LeaveValue = 0.75;
								AbsentValue = 0.25;
								PresentValue = 0;
								ERR = "A-" + dtleave.Rows[0]["LTypeCode"].ToString();
								outday = "A-" + dtleave.Rows[0]["LTypeCode"].ToString();
								valHlf2 = outday;
							}
							else
							{
								LeaveValue = 0.75;
								AbsentValue = 0;
								PresentValue = 0.25;
								ERR = "P-" + dtleave.Rows[0]["LTypeCode"].ToString();
								outday = "P-" + dtleave.Rows[0]["LTypeCode"].ToString();
								valHlf2 = outday;
							}
							try
							{
								Database.ExecuteTextDataTable(con, "Update Tran_attendance set LeaveValue=" + LeaveValue.ToString() + ",leaveamount=" + LeaveValue.ToString() + ",LeaveCode= '" + dtleave.Rows[0]["LTypeCode"].ToString().Replace("'", "''") + "' where RowID=" + dt.Rows[i]["RowId"].ToString());
							}
							catch (Exception)
							{
							}
						}
						// Unpaid leave counts as a full absence but keeps the leave code as the
						// status.
						if (dtleave.Rows[0]["Paid"].ToString() == "False")
						{
							AbsentValue = 1;
							PresentValue = 0;
							LeaveValue = 0;
							outday = dtleave.Rows[0]["LTypeCode"].ToString();
							ERR = dtleave.Rows[0]["LTypeCode"].ToString();
						}
					}
					#endregion

					#region Week Off Rules
					if (valHlf1.Trim() == "OFF")
					{
						decimal minPresentForWo = decimal.Parse(dt3.Rows[empRow]["MinPresentForWO"].ToString().Trim());
						DateTime weekEnd = DateTime.Parse(dtt.ToString("yyyy-MM-dd"));
						// The week is the 7 days ending on this date, today included. Its summed
						// PresentValue must reach MinPresentForWO for the week off to stand.
						DateTime weekStart = weekEnd.AddDays(-6);
						DataTable dtWeek = Database.ExecuteTextDataTable(con, "Select isnull(sum(presentvalue),0)  as total from tran_Attendance where convert(char(10), dateoffice,112)   between  '" + weekStart.ToString("yyyyMMdd") + "' and  '" + weekEnd.ToString("yyyyMMdd") + "'  and Empid=" + dt3.Rows[empRow]["Empid"].ToString());
						if (dtWeek.Rows.Count > 0)
						{
							try
							{
								string total = dtWeek.Rows[0]["total"].ToString();
							}
							catch (Exception)
							{
								dtWeek.Rows[0]["total"] = "0";
							}
							if (decimal.Parse(dtWeek.Rows[0]["total"].ToString()) >= minPresentForWo)
							{
								ERR = "";
								AbsentValue = 0;
								PresentValue = 0;
								if (leaveNotWo == 0)
								{
									WoValue = 1;
									outday = "WO";
								}
								if (I != "null")
								{
									outday = "POW";
								}
							}
							else if (leaveNotWo == 0)
							{
								ERR = "Due to Max Absent in this Week";
								AbsentValue = 1;
								PresentValue = 0;
								WoValue = 0;
								outday = "A";
							}
						}
						// AWAasAAA: a week off with no punches, holiday or leave on the day before
						// or after is marked absent.
						if (dt3.Rows[empRow]["AWAasAAA"].ToString() == "True")
						{
							if (valHlf1 == "OFF")
							{
								DateTime dayBefore = DateTime.Parse(dtt.ToString("yyyy-MM-dd"));
								dayBefore = dayBefore.AddDays(-1);
								DateTime dayAfter = DateTime.Parse(dtt.ToString("yyyy-MM-dd"));
								dayAfter = dayAfter.AddDays(1);
								// The punch count spans from the start of the day before to 23:59
								// of the day after, so punches on the week-off day itself also
								// count.
								DataTable dtAround = Database.ExecuteTextDataTable(con, "select count(cardno) as empid from Tran_MachineRawPunch where cardno ='" + cardNo + "'  and  punchdatetime  Between  '" + dayBefore.ToString("MMM dd yyyy HH:mm") + "' and '" + dayAfter.ToString("MMM dd yyyy 23:59") + "' ");
								if (dtAround.Rows[0]["empid"].ToString().Trim() == "0")
								{
									dtAround = Database.ExecuteTextDataTable(con, "SELECT count(holidaydate) as empid  from dbo.Mst_Holiday where convert(char(8),holidaydate,112)='" + dayBefore.ToString("yyyyMMdd") + "'");
									if (dtAround.Rows[0]["empid"].ToString().Trim() == "0")
									{
										dtAround = Database.ExecuteTextDataTable(con, "SELECT count(holidaydate) as empid  from dbo.Mst_Holiday where convert(char(8),holidaydate,112)='" + dayAfter.ToString("yyyyMMdd") + "'");
									}
								}
								try
								{
									if (dtAround.Rows[0]["empid"].ToString().Trim() == "0")
									{
										dtAround = Database.ExecuteTextDataTable(con, "SELECT count(holidaydate) as empid  from dbo.Mst_Holiday where convert(char(8),holidaydate,112)='" + dayBefore.ToString("yyyyMMdd") + "'");
										if (dtAround.Rows[0]["empid"].ToString().Trim() == "0")
										{
											dtAround = Database.ExecuteTextDataTable(con, "SELECT count(holidaydate) as empid  from dbo.Mst_Holiday where convert(char(8),holidaydate,112)='" + dayAfter.ToString("yyyyMMdd") + "'");
										}
									}
									if (dtAround.Rows[0]["empid"].ToString().Trim() == "0")
									{
										dtAround = Database.ExecuteTextDataTable(con, "select count(Paid) as  empid from   Mst_LeaveApplication ,Mst_LeaveType b Where    b.LeaveTypeId=Leaveid and  convert(char(10),Fromdate,112) <='" + dayBefore.ToString("yyyyMMdd") + "' and  convert(char(10),Todate,112) >='" + dayBefore.ToString("yyyyMMdd") + "' and ApprovedStatus='Approved' and   year(Fromdate)<=" + dayBefore.Year.ToString() + "  and  year(Todate)>=" + dayBefore.Year.ToString() + "  ANd Empid=" + dt3.Rows[0]["empid"].ToString());
										if (dtAround.Rows[0]["empid"].ToString().Trim() == "0")
										{
											dtAround = Database.ExecuteTextDataTable(con, "select count(Paid) as  empid from   Mst_LeaveApplication ,Mst_LeaveType b Where    b.LeaveTypeId=Leaveid and  convert(char(10),Fromdate,112) <='" + dayAfter.ToString("yyyyMMdd") + "' and  convert(char(10),Todate,112) >='" + dayAfter.ToString("yyyyMMdd") + "' and ApprovedStatus='Approved' and   year(Fromdate)<=" + dayAfter.Year.ToString() + "  and  year(Todate)>=" + dayAfter.Year.ToString() + "  ANd Empid=" + dt3.Rows[0]["empid"].ToString());
										}
									}
								}
								catch (Exception)
								{
								}
								if (dtAround.Rows.Count > 0)
								{
									if (dtAround.Rows[0]["empid"].ToString().Trim() == "0")
									{
										ERR = "Due to Absent Before and after WO";
										AbsentValue = 1;
										PresentValue = 0;
										WoValue = 0;
										outday = "A";
									}
									else
									{
										ERR = "";
										AbsentValue = 0;
										PresentValue = 0;
										WoValue = 1;
										outday = "WO";
										if (OTduration > 0)
										{
											outday = "POW";
										}
									}
								}
								else
								{
									ERR = "Due to Absent Before and after WO";
									AbsentValue = 1;
									PresentValue = 0;
									WoValue = 0;
									outday = "A";
								}
							}
						}
					}

					// The leave-type holiday and week-off rules run again, because the week-off
					// rules above may have set WoValue back to 1.
					if (dtleave != null && dtleave.Rows.Count > 0)
					{
						if (dtleave.Rows[0]["isholiday"].ToString() == "True" && HolidayValue == 1)
						{
							HolidayValue = 1;
						}
						else
						{
							HolidayValue = 0;
						}
						if (dtleave.Rows[0]["iswo"].ToString() == "True" && WoValue == 1)
						{
							WoValue = 1;
						}
						else
						{
							WoValue = 0;
						}
					}

					// The procedure returns HLAasAAA as the constant 'False', so this block does
					// not run when settings come from Process_Data_1.
					if (dt3.Rows[empRow]["HLAasAAA"].ToString() == "True")
					{
						if (isworkingholiday)
						{
							DateTime dayBefore = DateTime.Parse(dtt.ToString("yyyy-MM-dd"));
							dayBefore = dayBefore.AddDays(-1);
							DateTime dayAfter = DateTime.Parse(dtt.ToString("yyyy-MM-dd"));
							dayAfter = dayAfter.AddDays(1);
							DataTable dtAround = Database.ExecuteTextDataTable(con, "select count(cardno) as empid from Tran_MachineRawPunch where cardno ='" + cardNo + "' and  punchdatetime  Between  '" + dayBefore.ToString("MMM dd yyyy HH:mm") + "' and '" + dayAfter.ToString("MMM dd yyyy 23:59") + "' ");
							if (dtAround.Rows.Count > 0)
							{
								if (dtAround.Rows[0]["empid"].ToString().Trim() == "0")
								{
									ERR = "Due to Absent Before and after Holiday";
									AbsentValue = 1;
									PresentValue = 0;
									HolidayValue = 0;
									outday = "A";
								}
								else
								{
									ERR = "";
									AbsentValue = 0;
									PresentValue = 0;
									outday = "HLD";
									HolidayValue = 1;
									if (OTduration > 0)
									{
										outday = "POH";
									}
								}
							}
							else
							{
								ERR = "Due to Absent Before and after Holiday";
								PresentValue = 0;
								AbsentValue = 1;
								HolidayValue = 0;
								outday = "A";
							}
						}
					}

					if (WorkingDur > 0 && WoValue == 0 && HolidayValue == 0)
					{
						try
						{
							// Overtime at or below IgnoreOTSetting is dropped on ordinary days.
							// Example: a setting of 00:15 removes 10 minutes of overtime.
							TimeSpan ignoreOt = TimeSpan.Parse(dt3.Rows[0]["IgnoreOTSetting"].ToString());
							int ignoreOtMinutes = ignoreOt.Hours * 60 + ignoreOt.Minutes;
							if (OTduration <= ignoreOtMinutes)
							{
								OTduration = 0;
								OSduration = 0;
							}
						}
						catch (Exception)
						{
						}
					}
					if (outday == "POH" && WorkingDur > 0)
					{
						OTduration = WorkingDur;
						OSduration = WorkingDur;
					}
					#endregion

					#region sms and notifcation

					if (process == 1)
					{
						byte[] bytes = null;
						string p_str = "";
						string name = "";
						try
						{
							// The profile picture is turned into a 25x25 thumbnail for admin push
							// notifications. Any failure leaves the image blank.
							if (!string.IsNullOrEmpty(dt3.Rows[0]["profilePic"].ToString()))
							{
								bytes = (byte[])dt3.Rows[0]["profilePic"];
								p_str = Convert.ToBase64String(bytes, 0, bytes.Length);
								name = CommonFunctions.CreateThumbnail(p_str, 25, 25);
							}
							else
							{
								name = "";
							}
						}
						catch
						{ name = ""; }

						try
						{
							if (dtSms != null && dtSms.Rows.Count > 0)
							{
								// Active 1 sends SMS and Telegram. Active 3 sends push
								// notifications. Active 2 passes this check but sends nothing
								// below.
								if (dtSms.Rows[0]["Active"].ToString().Trim() == "1" || dtSms.Rows[0]["Active"].ToString().Trim() == "2" || dtSms.Rows[0]["Active"].ToString().Trim() == "3")
								{
									string result2;
									try
									{
										if (I != "null")
										{
											// late arrival alert
											if (dt.Rows[i]["latesms1"].ToString() == "0" && dtSms.Rows[0]["LateStat"].ToString() == "1" && LateArrival > 0 && dt.Rows[i]["Sms3"].ToString() == "0")
											{
												string sendsmsapi = dtSms.Rows[0]["S_Api"].ToString().Trim();
												sendsmsapi = sendsmsapi.Replace("SID", dtSms.Rows[0]["SenderID"].ToString().Trim());
												sendsmsapi = sendsmsapi.Replace("UID", dtSms.Rows[0]["uname"].ToString().Trim());
												sendsmsapi = sendsmsapi.Replace("PWD", dtSms.Rows[0]["pwd"].ToString().Trim());
												string sendsmsstring = dtSms.Rows[0]["Latesms"].ToString().Trim();
												string attdate;

												try
												{
													if (dtSms.Rows[0]["chtemp"].ToString().Trim() == "1")
													{
														// temp is reset to empty for each day and never
														// filled, so with chtemp 1 the name is not filled in
														// here.
														if (temp.Length > 1)
														{
															sendsmsstring = sendsmsstring.Replace("Name#", " " + dt3.Rows[empRow]["Empname"].ToString()); sendsmsstring = sendsmsstring.Replace("BodyTemp#", temp == null ? "" : temp);
														}
													}
													else
													{ sendsmsstring = sendsmsstring.Replace("Name#", " " + dt3.Rows[empRow]["Empname"].ToString()); }
												}
												catch (Exception)
												{
													sendsmsstring = sendsmsstring.Replace("Name#", " " + dt3.Rows[empRow]["Empname"].ToString());
												}
												sendsmsstring = sendsmsstring.Replace("Date#", " " + I.Substring(1, 10));
												sendsmsstring = sendsmsstring.Replace("Time#", " " + I.Substring(12, 5));
												sendsmsapi = sendsmsapi.Replace("MSG", sendsmsstring);
												sendsmsapi = sendsmsapi.Replace("MNO", dt3.Rows[empRow]["PhoneNo"].ToString());
												attdate = "";
												if (dtSms.Rows[0]["Active"].ToString().Trim() == "1")
												{
													if (dt3.Rows[0]["PhoneNo"].ToString().Length > 9)
													{
														SendSms.Late_Sms(sendsmsapi, "", dt.Rows[i]["RowId"].ToString(), con, sendsmsstring);
														// The late flag is set in memory so the in-punch
														// alert below skips its SMS for the same day.
														dt.Rows[i]["latesms1"] = "1";
														smsLate = 1;
													}

													try
													{
														DataTable telegramAPi = Database.ExecuteTextDataTable(con, "select distinct  User_login_id TeleGramapi,chatid  from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + dt3.Rows[0]["BranchId"].ToString() + " and len(TeleGramapi)>10 and len(chatid)>2");
														if (telegramAPi.Rows.Count > 0)
														{
															for (int telApi = 0; telApi <= telegramAPi.Rows.Count - 1; telApi++)
															{
																SendSms.TelegramSendMessagetoAdmin(dt.Rows[i]["RowId"].ToString(), con, telegramAPi.Rows[telApi]["TeleGramapi"].ToString(), telegramAPi.Rows[telApi]["chatid"].ToString(), sendsmsstring, attdate, dt3.Rows[0]["empname"].ToString());
															}
														}
													}
													catch (Exception)
													{ }
													try
													{
														if (dt3.Rows[0]["TeleGramapi"].ToString().Length > 9)
														{
															SendSms.TelegramSendMessageLate(dt.Rows[i]["RowId"].ToString(), con, dt3.Rows[0]["TeleGramapi"].ToString(), dt3.Rows[0]["chatid"].ToString(), sendsmsstring, attdate, dt3.Rows[0]["empname"].ToString());
														}
													}
													catch (Exception)
													{
													}
												}
												else if (dtSms.Rows[0]["Active"].ToString().Trim() == "3")
												{
													sendsmsstring = sendsmsstring.Replace("Name#", " " + dt3.Rows[0]["Empname"].ToString());
													sendsmsstring = sendsmsstring.Replace("Date#", " " + I.Substring(1, 10));
													sendsmsstring = sendsmsstring.Replace("Time#", " " + I.Substring(12, 5));
													if (dt3.Rows[0]["adminnotification"].ToString() == "1")
													{
														if (dt3.Rows[0]["type"].ToString() == "1")
														{
															CommonFunctions gc = new CommonFunctions();
															gc.SendNotificationFromFirebaseCloud(sendsmsstring, dt3.Rows[0]["DeviceToken"].ToString(), "notification", 0, "");
															Database.ExecuteText(con, "update Tran_Attendance Set latesms1=1 WHere RowId=" + dt.Rows[i]["RowId"].ToString());
															smsLate = 1;
														}
														if (dt3.Rows[0]["type"].ToString() == "2")
														{
															CommonFunctions gc = new CommonFunctions();
															gc.SendNotificationFromFirebaseCloud(sendsmsstring, dt3.Rows[0]["DeviceToken"].ToString(), "notification", 0, "");
														}
													}
													DataTable dds = Database.ExecuteTextDataTable(con, "select  item,DeviceToken,type,adminnotification from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + dt3.Rows[0]["BranchId"].ToString() + "  and len(DeviceToken)>10");
													if (dds.Rows.Count > 0)
													{
														for (int i5d = 0; i5d <= dds.Rows.Count - 1; i5d++)
														{
															if (dds.Rows[i5d]["adminnotification"].ToString() == "1")
															{
																if (dds.Rows[i5d]["type"].ToString() == "1")
																{
																	CommonFunctions gc = new CommonFunctions();
																	gc.SendNotificationFromFirebaseCloud(sendsmsstring, dds.Rows[i5d]["DeviceToken"].ToString(), "Biometric Attendance", 1, name);
																	Database.ExecuteText(con, "update Tran_Attendance Set latesms1=1 WHere RowId=" + dt.Rows[i]["RowId"].ToString());
																	smsLate = 1;
																}
																if (dds.Rows[i5d]["type"].ToString() == "2")
																{
																	CommonFunctions gc = new CommonFunctions();
																	gc.SendNotificationFromFirebaseCloud(sendsmsstring, dds.Rows[i5d]["DeviceToken"].ToString(), "Biometric Attendance", 1, name);
																}
															}
														}
													}
												}
											}

											// in punch alert
											if (dt.Rows[i]["Sms1"].ToString() == "" || (dt.Rows[i]["Sms1"].ToString() == "0" && dtSms.Rows[0]["inStat"].ToString() == "1" && dt.Rows[i]["Sms3"].ToString() == "0"))
											{
												string N_O = "";
												string sendsmsapi = dtSms.Rows[0]["S_Api"].ToString().Trim();
												sendsmsapi = sendsmsapi.Replace("SID", dtSms.Rows[0]["SenderID"].ToString().Trim());
												sendsmsapi = sendsmsapi.Replace("UID", dtSms.Rows[0]["uname"].ToString().Trim());
												sendsmsapi = sendsmsapi.Replace("PWD", dtSms.Rows[0]["pwd"].ToString().Trim());
												string sendsmsstring = dtSms.Rows[0]["InSms"].ToString().Trim();
												try
												{
													if (dtSms.Rows[0]["chtemp"].ToString().Trim() == "1")
													{
														if (temp.Length > 1)
														{
															sendsmsstring = sendsmsstring.Replace("Name#", " " + dt3.Rows[0]["Empname"].ToString()); sendsmsstring = sendsmsstring.Replace("BodyTemp#", temp == null ? "" : temp);
														}
													}
													else
													{ sendsmsstring = sendsmsstring.Replace("Name#", " " + dt3.Rows[0]["Empname"].ToString()); }
												}
												catch (Exception)
												{
													sendsmsstring = sendsmsstring.Replace("Name#", " " + dt3.Rows[0]["Empname"].ToString());
												}
												sendsmsstring = sendsmsstring.Replace("Date#", " " + I.Substring(1, 10));
												sendsmsstring = sendsmsstring.Replace("Time#", " " + I.Substring(12, 5));
												sendsmsapi = sendsmsapi.Replace("MSG", sendsmsstring);
												sendsmsapi = sendsmsapi.Replace("MNO", dt3.Rows[0]["PhoneNo"].ToString());
												if (dtSms.Rows[0]["Active"].ToString().Trim() == "1")
												{
													try
													{
														DataTable telegramAPi = Database.ExecuteTextDataTable(con, "select distinct  User_login_id ,TeleGramapi,chatid  from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + dt3.Rows[0]["BranchId"].ToString() + " and len(TeleGramapi)>10 and len(chatid)>2");
														if (telegramAPi.Rows.Count > 0)
														{
															for (int telApi = 0; telApi <= telegramAPi.Rows.Count - 1; telApi++)
															{
																SendSms.TelegramSendMessagetoAdmin(dt.Rows[i]["RowId"].ToString(), con, telegramAPi.Rows[telApi]["TeleGramapi"].ToString(), telegramAPi.Rows[telApi]["chatid"].ToString(), sendsmsstring, N_O, dt3.Rows[0]["empname"].ToString());
															}
														}
													}
													catch (Exception)
													{ }

													try
													{
														if (dt3.Rows[empRow]["TeleGramapi"].ToString().Length > 9)
														{
															SendSms.TelegramSendMessageinSms(dt.Rows[i]["RowId"].ToString(), con, dt3.Rows[0]["TeleGramapi"].ToString(), dt3.Rows[0]["chatid"].ToString(), sendsmsstring, N_O, dt3.Rows[0]["empname"].ToString());
														}
													}
													catch (Exception)
													{ }

													if (dt3.Rows[empRow]["PhoneNo"].ToString().Length > 9)
													{
														if (dt.Rows[i]["latesms1"].ToString() == "0")
														{
															SendSms.Present_inSms(sendsmsapi, "", dt.Rows[i]["RowId"].ToString(), con, sendsmsstring);
															smsIn = 1;
														}
													}
												}
												else if (dtSms.Rows[0]["Active"].ToString().Trim() == "3")
												{
													sendsmsstring = sendsmsstring.Replace("Name#", " " + dt3.Rows[0]["Empname"].ToString());
													sendsmsstring = sendsmsstring.Replace("Date#", " " + I.Substring(1, 10));
													sendsmsstring = sendsmsstring.Replace("Time#", " " + I.Substring(12, 5));
													if (dt3.Rows[0]["adminnotification"].ToString() == "1")
													{
														if (dt3.Rows[0]["type"].ToString() == "1")
														{
															CommonFunctions gc = new CommonFunctions();
															gc.SendNotificationFromFirebaseCloud(sendsmsstring, dt3.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 0, "");
															Database.ExecuteText(con, "update Tran_Attendance Set Sms1=1 WHere RowId=" + dt.Rows[i]["RowId"].ToString());
															smsIn = 1;
														}
														if (dt3.Rows[0]["type"].ToString() == "2")
														{
															CommonFunctions gc = new CommonFunctions();
															gc.SendNotificationFromFirebaseCloud(sendsmsstring, dt3.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 0, "");
															Database.ExecuteText(con, "update Tran_Attendance Set Sms1=1 WHere RowId=" + dt.Rows[i]["RowId"].ToString());
															smsIn = 1;
														}
													}
													DataTable dds = Database.ExecuteTextDataTable(con, "select  item,DeviceToken,type,adminnotification from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + dt3.Rows[0]["BranchId"].ToString());
													if (dds.Rows.Count > 0 && dds.Rows[0]["adminnotification"].ToString() == "1")
													{
														if (dds.Rows[0]["type"].ToString() == "1")
														{
															CommonFunctions gc = new CommonFunctions();
															gc.SendNotificationFromFirebaseCloud(sendsmsstring, dds.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 1, name);
															Database.ExecuteText(con, "update Tran_Attendance Set Sms1=1 WHere RowId=" + dt.Rows[i]["RowId"].ToString());
															smsIn = 1;
														}
														if (dds.Rows[0]["type"].ToString() == "2")
														{
															CommonFunctions gc = new CommonFunctions();
															gc.SendNotificationFromFirebaseCloud(sendsmsstring, dds.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 1, name);
															Database.ExecuteText(con, "update Tran_Attendance Set Sms1=1 WHere RowId=" + dt.Rows[i]["RowId"].ToString());
															smsIn = 1;
														}
													}
												}
											}
										}
									}
									catch (Exception)
									{
									}

									result2 = "";
									try
									{
										// out punch alert
										if (O != "null")
										{
											string sendsmsapi = "";
											string sendsmsstring = "";
											if (dt.Rows[i]["Sms2"].ToString() == "" || (dt.Rows[i]["Sms2"].ToString() == "0" && dtSms.Rows[0]["OutStat"].ToString() == "1" && dt.Rows[i]["Sms3"].ToString() == "0"))
											{
												if (dtSms.Rows[0]["andriodstate"].ToString() == "1")
												{
													DataTable dt_lastpunch = Database.ExecuteTextDataTable(con, "Select Tran_MachineRawPunchid, cardno from  Tran_MachineRawPunch Where cardno='" + cardNo + "' and convert(char(10),punchdatetime,112)=" +
											" '" + dtt.ToString("yyyyMMdd") + "' Order by  punchdatetime Desc ");
													if (dt_lastpunch.Rows.Count > 0)
													{
														// An even number of punches that day is treated as
														// ending outside, so the out text is used. An odd
														// number uses the in text.
														if ((dt_lastpunch.Rows.Count % 2) == 0)
														{
															sendsmsapi = dtSms.Rows[0]["S_Api"].ToString().Trim();
															sendsmsstring = dtSms.Rows[0]["OutSms"].ToString().Trim();
															sendsmsapi = sendsmsapi.Replace("SID", dtSms.Rows[0]["SenderID"].ToString().Trim());
															sendsmsapi = sendsmsapi.Replace("UID", dtSms.Rows[0]["uname"].ToString().Trim());
															sendsmsapi = sendsmsapi.Replace("PWD", dtSms.Rows[0]["pwd"].ToString().Trim());

															try
															{
																if (dtSms.Rows[0]["chtemp"].ToString().Trim() == "1")
																{
																	sendsmsstring = sendsmsstring.Replace("Name#", " " + dt3.Rows[0]["Empname"].ToString()); sendsmsstring = sendsmsstring.Replace("BodyTemp#", temp == null ? "" : temp);
																}
																else
																{ sendsmsstring = sendsmsstring.Replace("Name#", " " + dt3.Rows[0]["Empname"].ToString()); }
															}
															catch (Exception)
															{
																sendsmsstring = sendsmsstring.Replace("Name#", " " + dt3.Rows[0]["Empname"].ToString());
															}
															sendsmsstring = sendsmsstring.Replace("Date#", " " + O.Substring(1, 10));
															sendsmsstring = sendsmsstring.Replace("Time#", " " + O.Substring(12, 5));
														}
														else
														{
															sendsmsstring = dtSms.Rows[0]["InSms"].ToString().Trim();
															sendsmsapi = dtSms.Rows[0]["S_Api"].ToString().Trim();
															sendsmsapi = sendsmsapi.Replace("SID", dtSms.Rows[0]["SenderID"].ToString().Trim());
															sendsmsapi = sendsmsapi.Replace("UID", dtSms.Rows[0]["uname"].ToString().Trim());
															sendsmsapi = sendsmsapi.Replace("PWD", dtSms.Rows[0]["pwd"].ToString().Trim());
															try
															{
																if (dtSms.Rows[0]["chtemp"].ToString().Trim() == "1")
																{
																	sendsmsstring = sendsmsstring.Replace("Name#", " " + dt3.Rows[0]["Empname"].ToString()); sendsmsstring = sendsmsstring.Replace("BodyTemp#", temp1 == null ? "" : temp1);
																}
																else
																{ sendsmsstring = sendsmsstring.Replace("Name#", " " + dt3.Rows[0]["Empname"].ToString()); }
															}
															catch (Exception)
															{
																sendsmsstring = sendsmsstring.Replace("Name#", " " + dt3.Rows[0]["Empname"].ToString());
															}

															sendsmsstring = sendsmsstring.Replace("Date#", " " + O.Substring(1, 10));
															sendsmsstring = sendsmsstring.Replace("Time#", " " + O.Substring(12, 5));
														}
													}
												}
												else
												{
													sendsmsapi = dtSms.Rows[0]["S_Api"].ToString().Trim();
													sendsmsapi = sendsmsapi.Replace("SID", dtSms.Rows[0]["SenderID"].ToString().Trim());
													sendsmsapi = sendsmsapi.Replace("UID", dtSms.Rows[0]["uname"].ToString().Trim());
													sendsmsapi = sendsmsapi.Replace("PWD", dtSms.Rows[0]["pwd"].ToString().Trim());
													sendsmsstring = dtSms.Rows[0]["OutSms"].ToString().Trim();

													try
													{
														if (dtSms.Rows[0]["chtemp"].ToString().Trim() == "1")
														{
															sendsmsstring = sendsmsstring.Replace("Name#", " " + dt3.Rows[0]["Empname"].ToString()); sendsmsstring = sendsmsstring.Replace("BodyTemp#", temp1 == null ? "" : temp1);
														}
														else
														{ sendsmsstring = sendsmsstring.Replace("Name#", " " + dt3.Rows[0]["Empname"].ToString()); }
													}
													catch (Exception)
													{
														sendsmsstring = sendsmsstring.Replace("Name#", " " + dt3.Rows[empRow]["Empname"].ToString());
													}
													sendsmsstring = sendsmsstring.Replace("Date#", " " + O.Substring(1, 10));
													sendsmsstring = sendsmsstring.Replace("Time#", " " + O.Substring(12, 5));
												}
												sendsmsapi = sendsmsapi.Replace("MSG", sendsmsstring);
												sendsmsapi = sendsmsapi.Replace("MNO", dt3.Rows[empRow]["PhoneNo"].ToString());
												if (dtSms.Rows[0]["Active"].ToString().Trim() == "1")
												{
													try
													{
														DataTable telegramAPi = Database.ExecuteTextDataTable(con, "select distinct  User_login_id ,TeleGramapi,chatid  from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + dt3.Rows[0]["BranchId"].ToString() + " and len(TeleGramapi)>10 and len(chatid)>2");
														if (telegramAPi.Rows.Count > 0)
														{
															for (int telApi = 0; telApi <= telegramAPi.Rows.Count - 1; telApi++)
															{
																SendSms.TelegramSendMessagetoAdmin(dt.Rows[i]["RowId"].ToString(), con, telegramAPi.Rows[telApi]["TeleGramapi"].ToString(), telegramAPi.Rows[telApi]["chatid"].ToString(), sendsmsstring, result2, dt3.Rows[empRow]["empname"].ToString());
															}
														}
													}
													catch (Exception)
													{ }

													try
													{
														if (dt3.Rows[empRow]["TeleGramapi"].ToString().Length > 9)
														{
															SendSms.TelegramSendMessageOutSms(dt.Rows[i]["RowId"].ToString(), con, dt3.Rows[empRow]["TeleGramapi"].ToString(), dt3.Rows[empRow]["chatid"].ToString(), sendsmsstring, result2, dt3.Rows[empRow]["empname"].ToString());
														}
													}
													catch (Exception)
													{ }
												}
												if (dtSms.Rows[0]["Active"].ToString().Trim() == "1")
												{
													if (dt3.Rows[empRow]["PhoneNo"].ToString().Length > 9)
													{
														SendSms.Present_OutSms(sendsmsapi, "", dt.Rows[i]["RowId"].ToString(), con, sendsmsstring);
														smsOut = 1;
													}
												}
												else if (dtSms.Rows[0]["Active"].ToString().Trim() == "3")
												{
													smsOut = 1;
													sendsmsstring = sendsmsstring.Replace("Name#", " " + dt3.Rows[empRow]["Empname"].ToString());
													sendsmsstring = sendsmsstring.Replace("Date#", " " + O.Substring(1, 10));
													sendsmsstring = sendsmsstring.Replace("Time#", " " + O.Substring(12, 5));
													if (dt3.Rows[empRow]["adminnotification"].ToString() == "1")
													{
														if (dt3.Rows[empRow]["type"].ToString() == "1")
														{
															CommonFunctions gc = new CommonFunctions();
															gc.SendNotificationFromFirebaseCloud(sendsmsstring, dt3.Rows[empRow]["DeviceToken"].ToString(), "Biometric Attendance", 0, "");
														}
														if (dt3.Rows[empRow]["type"].ToString() == "2")
														{
															CommonFunctions gc = new CommonFunctions();
															gc.SendNotificationFromFirebaseCloud(sendsmsstring, dt3.Rows[empRow]["DeviceToken"].ToString(), "Biometric Attendance", 0, "");
														}
													}
													DataTable dds = Database.ExecuteTextDataTable(con, "select  item,DeviceToken,type,adminnotification from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + dt3.Rows[0]["BranchId"].ToString());
													if (dds.Rows.Count > 0 && dds.Rows[0]["adminnotification"].ToString() == "1")
													{
														if (dds.Rows[0]["type"].ToString() == "1")
														{
															CommonFunctions gc = new CommonFunctions();
															gc.SendNotificationFromFirebaseCloud(sendsmsstring, dds.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 1, name);
														}
														if (dds.Rows[0]["type"].ToString() == "2")
														{
															CommonFunctions gc = new CommonFunctions();
															gc.SendNotificationFromFirebaseCloud(sendsmsstring, dds.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 1, name);
														}
													}
												}
											}
										}
									}
									catch (Exception)
									{
									}
								}
							}
						}
						catch
						{
						}
					}
					#endregion

					// Unless the holiday is marked as an adjustment, a holiday on a week-off day
					// counts as holiday, not as week off.
					if (isAdjustment == 0 && HolidayValue > 0 && WoValue == 1)
					{
						WoValue = 0;
					}

					#region Get Late/Early Values

					Double wm = 0;
					Double wm1 = 0;
					try
					{
						Double ddg1 = 0, ddg2 = 0;
						int chkativelate = 0;
						try
						{
							chkativelate = int.Parse(dt3.Rows[0]["chkativelate"].ToString());
						}
						catch (Exception)
						{
							chkativelate = 0;
						}

						int chkActiveEralygoing = 0;
						try
						{
							chkActiveEralygoing = int.Parse(dt3.Rows[0]["chkActiveEralygoing"].ToString());
						}
						catch (Exception)
						{
							chkActiveEralygoing = 0;
						}

						int wd1 = 0;
						if (LateArrival > 0 && valHlf1 != "OFF")
						{
							wd1 = 1;
							ddg1 = 1;
						}
						else if (chkativelate == 1 && valHlf1 == "OFF")
						{
							wd1 = 1;
							ddg1 = 1;
						}
						else
						{
							wd1 = 0;
							ddg1 = PresentValue;
						}

						if (EarlyDeparture > 0 && valHlf1 != "OFF")
						{
							ddg2 = 1;
						}
						else if (chkActiveEralygoing == 1 && valHlf1 == "OFF")
						{
							ddg2 = 1;
						}
						else
						{
							ddg2 = PresentValue;
						}

						if (LateArrival > 0 && dt3.Rows.Count > 0 && wd1 == 1)
						{
							try
							{
								Int64 Lateresult1 = 0;
								Int64 Lateresult2 = 0;
								Int64 Lateresult3 = 0;
								Int64 Lateresult4 = 0;
								TimeSpan fndvalue1 = TimeSpan.Parse(dt3.Rows[0]["txtLate1"].ToString());
								TimeSpan fndvalue2 = TimeSpan.Parse(dt3.Rows[0]["txtLate2"].ToString());
								TimeSpan fndvalue3 = TimeSpan.Parse(dt3.Rows[0]["txtLate3"].ToString());
								TimeSpan fndvalue4 = TimeSpan.Parse(dt3.Rows[0]["txtLate4"].ToString());
								Lateresult1 = fndvalue1.Hours * 60 + fndvalue1.Minutes;
								Lateresult2 = fndvalue2.Hours * 60 + fndvalue2.Minutes;
								Lateresult3 = fndvalue3.Hours * 60 + fndvalue3.Minutes;
								Lateresult4 = fndvalue4.Hours * 60 + fndvalue4.Minutes;
								// The four late tiers are checked in order and a later tier
								// overrides an earlier one. The kept share is "." followed by (100
								// - cut). Example: a cut of 25 gives .75 present. A cut of 95
								// gives ".5", which is 0.5, not 0.05.
								if (LateArrival > Lateresult1 && ddg1 == 1 && Int32.Parse(dt3.Rows[0]["cboLateded1"].ToString().Trim()) > 0 && !isworkingholiday)
								{
									int tt1;
									tt1 = 100;
									tt1 = tt1 - Int32.Parse(dt3.Rows[0]["cboLateded1"].ToString().Trim());
									PresentValue = Double.Parse("." + tt1.ToString());
									AbsentValue = 1 - PresentValue;
									outday = "P/LT";
									if (PresentValue > 0.5)
									{
										outday = "P-LT";
									}
									else if (PresentValue <= 0.5 && PresentValue > 0)
									{
										outday = "P/2-LT";
									}
									else
									{
										outday = "A-LT";
									}
									ERR = "Due to late Arrival";
								}
								if (LateArrival > Lateresult2 && ddg1 == 1 && Int32.Parse(dt3.Rows[0]["cboLateded2"].ToString().Trim()) > 0 && !isworkingholiday)
								{
									int tt1;
									tt1 = 100;
									tt1 = tt1 - Int32.Parse(dt3.Rows[0]["cboLateded2"].ToString().Trim());
									PresentValue = Double.Parse("." + tt1.ToString());
									AbsentValue = 1 - PresentValue;
									outday = "P/LT";
									if (PresentValue > 0.5)
									{
										outday = "P-LT";
									}
									else if (PresentValue <= 0.5 && PresentValue > 0)
									{
										outday = "P/2-LT";
									}
									else
									{
										outday = "A-LT";
									}
									ERR = "Due to late Arrival";
								}
								if (LateArrival > Lateresult3 && ddg1 == 1 && Int32.Parse(dt3.Rows[0]["cboLateded3"].ToString().Trim()) > 0 && !isworkingholiday)
								{
									int tt1;
									tt1 = 100;
									tt1 = tt1 - Int32.Parse(dt3.Rows[0]["cboLateded3"].ToString().Trim());
									PresentValue = Double.Parse("." + tt1.ToString());
									AbsentValue = 1 - PresentValue;
									outday = "P/LT";
									if (PresentValue > 0.5)
									{
										outday = "P-LT";
									}
									else if (PresentValue <= 0.5 && PresentValue > 0)
									{
										outday = "P/2-LT";
									}
									else
									{
										outday = "A-LT";
									}
									ERR = "Due to late Arrival";
								}
								// Only the fourth late tier is skipped on week-off days.
								if (LateArrival > Lateresult4 && ddg1 == 1 && Int32.Parse(dt3.Rows[0]["cboLateded4"].ToString().Trim()) > 0 && valHlf1 != "OFF" && !isworkingholiday)
								{
									int tt1;
									tt1 = 100;
									tt1 = tt1 - Int32.Parse(dt3.Rows[0]["cboLateded4"].ToString().Trim());
									PresentValue = Double.Parse("." + tt1.ToString());
									AbsentValue = 1 - PresentValue;
									outday = "P/LT";
									if (PresentValue > 0.5)
									{
										outday = "P-LT";
									}
									else if (PresentValue <= 0.5 && PresentValue > 0)
									{
										outday = "P/2-LT";
									}
									else
									{
										outday = "A-LT";
									}
									ERR = "Due to late Arrival";
								}
							}
							catch (Exception)
							{
							}
							wm = PresentValue;
						}
						if (EarlyDeparture > 0 && dt3.Rows.Count > 0 && ddg2 == 1)
						{
							try
							{
								Int64 Earlyresult1 = 0;
								Int64 Earlyresult2 = 0;
								Int64 Earlyresult3 = 0;
								Int64 Earlyresult4 = 0;
								TimeSpan fndvalue1 = TimeSpan.Parse(dt3.Rows[0]["txtEalry1"].ToString());
								TimeSpan fndvalue2 = TimeSpan.Parse(dt3.Rows[0]["txtEalry2"].ToString());
								TimeSpan fndvalue3 = TimeSpan.Parse(dt3.Rows[0]["txtEalry3"].ToString());
								TimeSpan fndvalue4 = TimeSpan.Parse(dt3.Rows[0]["txtEalry4"].ToString());
								Earlyresult1 = fndvalue1.Hours * 60 + fndvalue1.Minutes;
								Earlyresult2 = fndvalue2.Hours * 60 + fndvalue2.Minutes;
								Earlyresult3 = fndvalue3.Hours * 60 + fndvalue3.Minutes;
								Earlyresult4 = fndvalue4.Hours * 60 + fndvalue4.Minutes;
								if (EarlyDeparture > Earlyresult1 && ddg2 == 1 && Int32.Parse(dt3.Rows[0]["cboEarlyded1"].ToString().Trim()) > 0 && !isworkingholiday)
								{
									int tt;
									tt = 100;
									tt = tt - Int32.Parse(dt3.Rows[0]["cboEarlyded1"].ToString().Trim());
									PresentValue = Double.Parse("." + tt.ToString());
									AbsentValue = 1 - PresentValue;
									outday = "P/EG";
									wm1 = PresentValue;
									if (PresentValue > 0.5)
									{
										outday = "P-EG";
									}
									else if (PresentValue <= 0.5 && PresentValue > 0)
									{
										outday = "P/2-EG";
									}
									else
									{
										outday = "A-EG";
									}
									ERR = "Due to Early Going";
								}
								if (EarlyDeparture > Earlyresult2 && ddg2 == 1 && Int32.Parse(dt3.Rows[0]["cboEarlyded2"].ToString().Trim()) > 0 && !isworkingholiday)
								{
									int tt;
									tt = 100;
									tt = tt - Int32.Parse(dt3.Rows[0]["cboEarlyded2"].ToString().Trim());
									PresentValue = Double.Parse("." + tt.ToString());
									AbsentValue = 1 - PresentValue;
									outday = "P/EG";
									wm1 = PresentValue;
									if (PresentValue > 0.5)
									{
										outday = "P-EG";
									}
									else if (PresentValue <= 0.5 && PresentValue > 0)
									{
										outday = "P/2-EG";
									}
									else
									{
										outday = "A-EG";
									}
									ERR = "Due to Early Going";
								}
								if (EarlyDeparture > Earlyresult3 && ddg2 == 1 && Int32.Parse(dt3.Rows[0]["cboEarlyded3"].ToString().Trim()) > 0 && !isworkingholiday)
								{
									int tt;
									tt = 100;
									tt = tt - Int32.Parse(dt3.Rows[0]["cboEarlyded3"].ToString().Trim());
									PresentValue = Double.Parse("." + tt.ToString());
									AbsentValue = 1 - PresentValue;
									outday = "P/EG";
									wm1 = PresentValue;
									if (PresentValue > 0.5)
									{
										outday = "P-EG";
									}
									else if (PresentValue <= 0.5 && PresentValue > 0)
									{
										outday = "P/2-EG";
									}
									else
									{
										outday = "A-EG";
									}
									ERR = "Due to Early Going";
								}
								if (EarlyDeparture > Earlyresult4 && ddg2 == 1 && Int32.Parse(dt3.Rows[0]["cboEarlyded4"].ToString().Trim()) > 0 && !isworkingholiday)
								{
									int tt;
									tt = 100;
									tt = tt - Int32.Parse(dt3.Rows[0]["cboEarlyded4"].ToString().Trim());
									PresentValue = Double.Parse("." + tt.ToString());
									AbsentValue = 1 - PresentValue;
									outday = "P/EG";
									wm1 = PresentValue;
									if (PresentValue > 0.5)
									{
										outday = "P-EG";
									}
									else if (PresentValue <= 0.5 && PresentValue > 0)
									{
										outday = "P/2-EG";
									}
									else
									{
										outday = "A-EG";
									}
									ERR = "Due to Early Going";
								}
							}
							catch (Exception)
							{
							}
						}
					}
					catch (Exception)
					{
					}

					try
					{
						// When both late and early cuts apply, they combine. Example: late 0.75
						// and early 0.5 give 0.75 - (1 - 0.5) = 0.25 present.
						if (wm1 > 0 && wm > 0)
						{
							if (wm > wm1)
							{
								wm = wm - (1 - wm1);
							}
							else
							{
								wm = wm1 - (1 - wm);
							}
							PresentValue = wm;
							if (PresentValue > 0)
							{
								AbsentValue = 1 - PresentValue;
							}
							else
							{
								PresentValue = 0;
								AbsentValue = 1;
							}
						}
					}
					catch (Exception)
					{
					}
					#endregion

					// A week-off day never counts as present, even with punches.
					if (PresentValue > 0 && WoValue > 0)
					{
						PresentValue = 0;
					}

					if (ERR.Length > 0)
					{
						ERR = ERR + ":" + remark;
					}
					else
					{
						ERR = remark;
					}
					remark = "";

					double fdecpres = 0;
					double fdecpres1 = 0;
					double fdecAbs = 0;

					// Ot1 is 1.5 times the overtime minutes on a normal day. Ot2 and Ot3 are 3
					// times the minutes on week-off and holiday days, and there all worked minutes
					// move into overtime.
					if (HolidayValue == 0 && WoValue == 0 && OTduration > 0)
					{
						fdecpres = (int)OTduration;
						fdecpres = (fdecpres) * 1.5;
					}
					if (WoValue == 1)
					{
						OTduration = WorkingDur;
						WorkingDur = 0;
						if (OTduration > 0)
						{
							fdecpres1 = (int)OTduration;
							fdecpres1 = (fdecpres1) * 3;
						}
					}
					if (HolidayValue == 1)
					{
						OTduration = WorkingDur;
						WorkingDur = 0;
						if (OTduration > 0)
						{
							fdecAbs = (int)OTduration;
							fdecAbs = (fdecAbs) * 3;
						}
					}

					// RoundClock takes overtime out of HoursWorked, so the two are not counted
					// twice.
					if (bool.Parse(dt3.Rows[0]["RoundClock"].ToString()) && OTduration > 0 && WorkingDur > 0)
					{
						WorkingDur = WorkingDur - OTduration;
					}

					if (ERR.Trim() == ":")
					{
						ERR = "";
					}

					// A partial-leave status replaces the status. "-LT" is added to the remark in
					// both branches, and the late minutes are cleared.
					if (valHlf2.Length > 1)
					{
						ERR = valHlf2;
						outday = valHlf2;
						if (LateArrival > 1)
						{
							LateArrival = 0;
							ERR = ERR + "-LT";
						}
						else
						{
							ERR = ERR + "-LT";
						}
					}

					if (ERR.Trim() == "" && LateArrival > 0)
					{
						ERR = outday + "-LT";
					}
					if (outday.Trim() == "P" && LateArrival > 0)
					{
						outday = outday + "-LT";
					}

					// The quoted out is "null" (4 characters) when missing and a quoted timestamp
					// when present, so this length test detects a missing out.
					if (sqlOut2.Length < 8 && sqlIn1.Length > 8)
					{
						ERR = ERR + " Miss Punch";
					}

					if (sqlOut2.Length > 8 && sqlIn1.Length > 8 && EarlyDeparture > 0)
					{
						ERR = ERR + "-EG";
					}

					// allpunchs is cut to 3999 characters to fit the Nvarchar(4000) column created
					// below.
					if (punchForAttend.Length > 4000)
					{
						punchForAttend = punchForAttend.Substring(0, 3999);
					}
					valHlf2 = "";
					if (sqlOut2.Length > 10)
					{
						try
						{
							// The previous day's Out2 for the next pass comes from this in-memory
							// value.
							dt.Rows[i]["Out2"] = DateTime.Parse(sqlOut2.Replace("'", ""));
						}
						catch (Exception)
						{ }
					}
					string strsma = "   Update Tran_Attendance Set Ot1=" + fdecpres.ToString() + ",Ot2=" + fdecpres1.ToString() + ",Ot3=" +
							fdecAbs.ToString() + ", in_temp ='" + temp + "',out_temp ='" + temp1 + "', ShiftStartTime=" +
							ShiftStartTime + ", ShiftEndTime=" + ShiftEndTime + ",LunchStartTime=" + LunchStartTime + ", " +
							"LunchEndTime=" + LunchEndTime + ", HoursWorked=" + WorkingDur.ToString() + ",ExcLunchHours=" + ExcLunchHr.ToString() + ",OtDuration=" + OTduration.ToString() + ", OsDuration=" + OSduration.ToString() + ",OtAmount=" + OtAmount.ToString() + ", EarlyArrival=" + EarlyArrival.ToString() + ",EarlyDeparture=" + EarlyDeparture.ToString() + ",LateArrival=" + LateArrival.ToString() + ", LunchEarlyDeparture=" + LunchEarlyDeparture.ToString() + ", LunchLateArrival=" + LunchLateArrival.ToString() + ",TotalLossHrs=" + TotalLoss.ToString() + ",Status='" + outday.Replace("'", "''") + "',ShiftAttended='" + valHlf1.Replace("'", "''") + "',In1=" + sqlIn1 + ",In2=" + In2 + ",out1=" + Out1 + ",Out2=" + sqlOut2 + ",In1Mannual='" + In1Mannual + "',In2Mannual='" + In2Mannual + "',Out1Mannual='" + Out1Mannual + "',Out2Mannual='" + Out2Mannual + "', leaveamount=" + LeaveValue.ToString() + ", LeaveValue=" + LeaveValue.ToString() + ",PresentValue=" + PresentValue.ToString() + ",AbsentValue=" + AbsentValue.ToString() + ",Holiday_Value=" + HolidayValue.ToString() + ",Wo_Value=" + WoValue.ToString() + ", Sms1=" + smsIn.ToString() + ",Sms2=" + smsOut.ToString() + ",latesms1=" + smsLate.ToString() + ", Sms3=" + sms3.ToString() + ", OutWorkDuration =" + outworkdur.ToString() + ",Remark='" + ERR.Replace("'", "''") + "', allpunchs='" + punchForAttend + "' " +
							"where RowId=" + dt.Rows[i]["RowId"];

					try
					{
						Database.ExecuteText(con, strsma);
					}
					catch (Exception ex)
					{
						ThirtPartyApi.insert_Error("Process_Data Line no-4579", ex.Message.ToString(), con);
						// If the column is too short, it is widened once. The day being processed
						// is still not saved, and only the next run stores it.
						if (ex.Message.ToString() == "String or binary data would be truncated. The statement has been terminated.")
						{
							try
							{
								Database.ExecuteText(con, "ALTER TABLE  Tran_Attendance ALTER COLUMN allpunchs  Nvarchar(4000) ");
							}
							catch (Exception)
							{
							}
						}
						if (ex.Message.ToString().Contains("Invalid column name 'Ot1'"))
						{
							try
							{
								// The Ot1 to Ot3 columns are created on first failure. The current
								// row stays unsaved until the next run.
								Database.ExecuteText(con, "Alter Table  Tran_Attendance Add OT1 int , OT2 int, OT3 int");
							}
							catch (Exception)
							{
							}
						}
					}

					punchForAttend = "";
					fsql = "";
					ShiftStartTime = "";
					ShiftEndTime = "";
					LunchStartTime = "";
					LunchEndTime = "";
					sqlIn1 = "";
					sqlOut2 = "";
					temp = "";
					temp1 = "";
					isAdjustment = 0;

					i = i + 1;
				}
			}
		}
		catch (Exception ex)
		{
			// The procedure is created when it is missing. The range still ends here, and a later
			// call is needed to process it.
			if (ex.Message.ToString() == "Could not find stored procedure 'Process_Data_1'.")
			{
				try
				{
					Database.ExecuteText(con, "  Create    PROCEDURE [dbo].[Process_Data_1] @Empid  Nvarchar(25),  @FromDate Nvarchar(25), " +
						"@Todate  Nvarchar(25) , @temp   Nvarchar(10), @temp1 Nvarchar(10)  as begin select  chkativelate, chkActiveEralygoing, txtLate1, txtLate2, txtLate3, " +
						"txtLate4, cboLateded1, cboLateded2, cboLateded3, cboLateded4, txtEalry1, txtEalry2, " +
						"txtEalry3, txtEalry4, cboEarlyded1, cboEarlyded2, cboEarlyded3, cboEarlyded4, a.adminnotification, " +
						"a.BranchId, a.EmailAddress, a.DeviceToken, a.type, a.empid, a.empname, b.LateSettingEnable, twoshiftinaday, " +
						"s1.absentonsinglePunch, a.EmpCode, a.CardNo, Empname, a.phoneno, s1.shifttype as checkshift, a.OTimePoliceId, " +
						"b.maxotsetting, b.Maxotintmonth, IgnoreOTSetting, WorkHrCalc, Maxotintmonth, a.ShiftId, a.ShiftType, " +
						"a.ShiftPatternId, a.IsAutoShift, a.Auto_Shifts, a.FirstOffDay, ShiftStartDate, b.LateHour, EarlyHour, " +
						"b.DayMaxworkHour, b.PresentDuration, b.HalfDayWorkHour, b.HalfDayAbsentHour, b.RoundClock, b.TimeLoss, " +
						"b.HalfDay, b.cl as ShortLeave, b.OverStay, b.OverTime, b.OTRate, b.RequiredPunch,  " +
						"b.SinglePunchValue, s1.DuplidatePunchMin, s1.MaxEarlyComming, s1.MaxLateGoing, " +
						"s1.MaxEarlyComming2, s1.MaxLateGoing2, s1.LunchDeductAccordingtopunch, " +
						"s1.LunchDeduct_lunchbreakexceeds, s1.MinPresentForWO, AWAasAAA, 'False' as HLAasAAA, otformula, " +
						"b.OfficeTimePolicyName from Mst_Employee a, mst_shift s1, Mst_EmpOfficeTime b  where a.OTimePoliceId = b.OTimePoliceId and(case when   len(ReginDate) > 8 " +
						"then  DATEADD(DAY, 0, cast(ReginDate as datetime)) else DATEADD(DAY, 45, cast(GETDATE() as datetime)) end) >= cast(@Todate as date) and " +
						"a.shiftid = s1.shiftid and a.EmpId = @Empid  " +
						"Select * from Sms_Api end ");
				}
				catch (Exception) { }
			}
			ThirtPartyApi.insert_Error("Process_Data", ex.Message.ToString(), con);
		}
	}
}
