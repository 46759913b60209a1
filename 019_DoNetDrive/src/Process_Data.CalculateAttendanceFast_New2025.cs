using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.VisualBasic;
using Zaltezo._7;

public static partial class Process_Data
{
	/// <summary>
	/// Processes every Tran_Attendance row of employee eEmpId dated from mNDate to MxDate. eEmpId
	/// is sent to Process_Data_1 as text, while both date parameters of that call receive MxDate,
	/// so policy is read as of the last date. A process value of 1 turns on SMS, Telegram and push
	/// messages; any other value only recomputes. Nothing is returned: results go to the database,
	/// and failures are logged through ThirtPartyApi.insert_Error.
	/// </summary>
	public static void CalculateAttendanceFast_New2025(double eEmpId, DateTime mNDate, DateTime MxDate, string con, int process)
	{
		#region "Declaration"

		int checkHoliday = 0;
		// Both temperatures are written into in_temp and out_temp in the final update and fill
		// BodyTemp# in message templates. They are cleared after each day.
		string inTemperature = "";
		string outTemperature = "";
		// dtBreak1 and dtBreak2 hold the first and last punch found inside each break window. They
		// are used only when twoShiftinaday is 1.
		DataTable dtBreak1 = null;
		DataTable dtBreak2 = null;

		// BK1 and BK2 hold each break's scheduled start and end, widened by MaxEarlyComming2 and
		// MaxLateGoing2, and they bound the break punch searches. The CBK values receive the
		// actual punches found inside those windows.
		DateTime BK1beg = new DateTime();
		DateTime BK1end = new DateTime();
		DateTime BK2beg = new DateTime();
		DateTime BK2end = new DateTime();
		DateTime CBK1beg = new DateTime();
		DateTime CBK1end = new DateTime();
		DateTime CBK2beg = new DateTime();
		DateTime CBK2end = new DateTime();

		// employeeSettings is the first result table of Process_Data_1: a row of employee, shift
		// and office-time policy. Only its first row is ever read.
		DataTable employeeSettings;
		DateTime officeDate = DateTime.Today;
		DataTable shifts;
		// punchWindowStart and punchWindowEnd bound which raw punches count for a day. The window
		// runs from shift start minus MaxEarlyComming to shift end plus MaxLateGoing.
		DateTime punchWindowStart = new DateTime();
		DateTime punchWindowEnd = new DateTime();

		// The time values here hold either a date-and-time text or the literal text null. The null
		// text is spliced straight into SQL as NULL, so every test compares with "null" rather
		// than checking for a null reference.
		String in1 = "null";
		String In2 = "null";
		String Out1 = "null";
		String out2 = "null";
		String shiftStart = "null";
		String shiftEnd = "null";
		String lunchStart = "null";
		String lunchEnd = "null";
		// The manual flags stay "N" and are written unchanged in the final update.
		String In1Mannual = "N";
		String In2Mannual = "N";
		String Out1Mannual = "N";
		String Out2Mannual = "N";
		// dayStatus is the code written to Status, such as A, P, P/2, WO, POW, HLD, POH or a leave
		// code. Each day starts as absent.
		String dayStatus = "A";
		// All Int64 durations here are whole minutes, mostly taken from DateAndTime.DateDiff with
		// DateInterval.Minute.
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
		// The four day values split one day between leave, present, absent and holiday, in quarter
		// steps or by the late and early percentages. WoValue marks a week off.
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
		// punchForAttend builds the space-separated HH:mm list of the day's punches for the
		// allpunchs column.
		string punchForAttend = "";
		Int64 ggating = 0;
		string timeText = "";
		string dateTimeText = "";
		string ERR = "";
		string leaveStatus = "";
		// punchFilter is the extra SQL condition that drops punches up to the minute of the
		// previous day's out. It is empty unless the auto-shift block sets it.
		string punchFilter = "";
		// empRow is never changed, so employeeSettings.Rows[empRow] and Rows[0] read the same row.
		int empRow = 0;
		string shiftCode = "";

		#endregion

		officeDate = mNDate;

		// These four values hold the SQL-ready shift and lunch times, either quoted or null, and
		// are built in the Shift Timing Values region.
		string ShiftStartTime = "";
		string ShiftEndTime = "";
		string LunchStartTime = "";
		string LunchEndTime = "";
		string sqlIn1 = "";
		string sqlOut2 = "";
		// shiftRows holds the mst_shift row or rows chosen for the day. Every shift setting read
		// later comes from shiftRows[0].
		DataRow[] shiftRows = null;

		try
		{
			employeeSettings = null;
			DataTable dtSms = null;

			using (SqlConnection sqlCon = new SqlConnection(con))
			{
				using (SqlCommand sqlcmd = new SqlCommand())
				{
					// Process_Data_1 returns two result sets: first the employee policy joined to
					// the shift and office-time policy, then the Sms_Api settings. If the
					// procedure does not exist, the outer catch creates it.
					sqlcmd.CommandText = "Process_Data_1";
					sqlcmd.Connection = sqlCon;

					sqlcmd.CommandType = CommandType.StoredProcedure;
					sqlcmd.Parameters.Add("@Empid", SqlDbType.NVarChar).Value = eEmpId.ToString();
					// FromDate and ToDate both take MxDate. In the procedure body created below,
					// ToDate is compared with ReginDate, so an employee whose ReginDate falls
					// before MxDate gets no settings row and nothing is processed.
					sqlcmd.Parameters.Add("@FromDate", SqlDbType.NVarChar).Value = MxDate.ToString("yyyy-MM-dd");
					sqlcmd.Parameters.Add("@Todate", SqlDbType.NVarChar).Value = MxDate.ToString("yyyy-MM-dd");
					sqlcmd.Parameters.Add("@temp", SqlDbType.NVarChar).Value = "";
					sqlcmd.Parameters.Add("@temp1", SqlDbType.NVarChar).Value = "";
					sqlCon.Open();
					SqlDataAdapter ad = new SqlDataAdapter(sqlcmd);
					DataSet ds = new DataSet();
					ad.Fill(ds);
					// Table 0 is the employee row and table 1 the SMS configuration. dtSms may
					// hold no rows, and the notification code checks for that.
					employeeSettings = ds.Tables[0];
					dtSms = ds.Tables[1];
					sqlCon.Close();
				}
			}

			// Without an employee row, no attendance row is touched.
			if (employeeSettings.Rows.Count > 0)
			{
				bool inMachinesOnly = false;
				try
				{
					// ShortLeave is the alias the created procedure gives to b.cl. When it reads
					// "1", first-in detection uses only machines typed In, and the day's out may
					// come from machines typed Out. A missing column leaves the flag false.
					inMachinesOnly = employeeSettings.Rows[0]["ShortLeave"].ToString() == "1" ? true : false;
				}
				catch (Exception)
				{
				}

				DataTable dt = null;
				// Single quotes are doubled because cardNo is pasted into SQL literals in every
				// punch query below.
				string cardNo = employeeSettings.Rows[0]["CardNo"].ToString().Replace("'", "''");

				checkHoliday = 1;

				// Rows come back in ascending date order. The loop depends on that, because in
				// auto-shift mode each row uses the Out2 of the row before it.
				string attendanceSql = "Select distinct DateOffice,rowid,LEAVECODE,ShiftAttended,Shift,Sms1,Sms3,Sms2,latesms1,ShiftType,Reason,Out2   from  Tran_Attendance      where empid =" + employeeSettings.Rows[empRow]["EmpId"].ToString() + " and Convert(char(10), dateoffice,112) between  '" + mNDate.ToString("yyyyMMdd") + "' and  '" + MxDate.ToString("yyyyMMdd") + "'    order by dateoffice asc";
				dt = Database.ExecuteTextDataTable(con, attendanceSql);

				if (employeeSettings.Rows[0]["IsAutoShift"].ToString() == "True")
				{
					// Each comma-separated Auto_Shifts entry is trimmed and parsed as a long
					// before being joined back, so " 3, 5" becomes "3,5". A non-numeric entry
					// throws, and the outer catch then ends the run.
					string autoShiftIds = string.Join(",", Array.ConvertAll(employeeSettings.Rows[0]["Auto_Shifts"].ToString().Split(','), id => long.Parse(id.Trim()).ToString()));
					shifts = Database.ExecuteTextDataTable(con, "select * from mst_shift where ShiftId  in(" + autoShiftIds + ")");
				}
				else
				{
					// Without auto shift every shift is loaded, and the day's row is picked below
					// by code or ShiftId.
					shifts = Database.ExecuteTextDataTable(con, "Select * from mst_shift  ");
				}

				// i advances only at the end of the loop body, and no path skips that step.
				int i = 0;
				while (i <= dt.Rows.Count - 1)
				{
					// The SMS flags start from the stored values and are written back in the final
					// update. A flag turns to 1 when a message goes out during this pass, which
					// blocks that message on later runs.
					int smsIn = dt.Rows[i]["Sms1"].ToString() == "1" ? 1 : 0;
					int smsOut = dt.Rows[i]["Sms2"].ToString() == "1" ? 1 : 0;
					int smsLate = dt.Rows[i]["latesms1"].ToString() == "1" ? 1 : 0;
					// sms3 stays 0 and is written as Sms3=0. The Sms3 value read from dt is what
					// gates the messages below.
					int sms3 = 0;
					string remark = "";

					// Day values are reset here so nothing from the previous row leaks into this
					// one. Durations and flags start at zero, and the status starts as absent.
					in1 = "null";
					In2 = "null";
					Out1 = "null";
					out2 = "null";
					shiftStart = "null";
					shiftEnd = "null";
					lunchStart = "null";
					In1Mannual = "N";
					In2Mannual = "N";
					Out1Mannual = "N";
					Out2Mannual = "N";
					dayStatus = "A";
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
					timeText = "";
					dateTimeText = "";
					ERR = "";

					// An empty ShiftAttended that is not DBNull falls back to the "Shift" column
					// selected in attendanceSql.
					if (dt.Rows.Count > 0)
					{
						shiftCode = dt.Rows[i]["ShiftAttended"].ToString();
						if (dt.Rows[i]["ShiftAttended"] != DBNull.Value && dt.Rows[i]["ShiftAttended"].ToString().Trim().Equals(""))
						{
							shiftCode = dt.Rows[i]["Shift"].ToString();
						}
						shiftCode = shiftCode.Trim();
					}
					// officeDate is the row's own date. The shift times, punch dates and every
					// date-based query below are built from it.
					officeDate = DateTime.Parse(dt.Rows[i]["DateOffice"].ToString());

					// For OFF, IGN and WO days the shift times come from the employee's default
					// ShiftId. Every other code is looked up by Shiftcode, and a failed lookup
					// falls back to the employee's default ShiftId.
					if (shiftCode == "OFF" || shiftCode == "IGN" || shiftCode == "WO")
					{
						shiftRows = shifts.Select("ShiftId='" + employeeSettings.Rows[0]["ShiftId"].ToString().Trim() + "'");
					}
					else
					{
						// For codes other than OFF, IGN and WO, an empty shift master skips the
						// lookup and leaves shiftRows as it was.
						if (shifts.Rows.Count > 0)
						{
							try
							{
								shiftRows = shifts.Select("Shiftcode='" + shiftCode + "'");
								if (shiftCode.Trim() == "OFF")
								{
									shiftRows = shifts.Select("ShiftId='" + employeeSettings.Rows[0]["ShiftId"].ToString().Trim() + "'");
								}
								// Reading shiftRows[0] is what raises the exception for an unknown
								// code. On success, shiftCode takes the master's stored spelling
								// of the code.
								shiftCode = shiftRows[0]["Shiftcode"].ToString();
							}
							catch (Exception)
							{
								shiftRows = shifts.Select("ShiftId='" + employeeSettings.Rows[0]["ShiftId"].ToString().Trim() + "'");
							}
						}
					}

					// morningtime is the day's first punch in minutes after midnight. It stays 0
					// when no punch is found, and the shift is then chosen against 0.
					String machineFilter = "";
					int morningtime = 0;
					if (employeeSettings.Rows[0]["IsAutoShift"].ToString().Trim() == "True")
					{
						#region Auto Shift
						// In auto mode the employee's ShiftId value is first matched against
						// Shiftcode. This is only a starting value, which the closest-start choice
						// below replaces when it succeeds.
						shiftRows = shifts.Select("Shiftcode='" + employeeSettings.Rows[0]["ShiftId"].ToString().Trim() + "'");

						// shiftStartMinutes runs parallel to the rows of shifts. IndexOf later maps the
						// closest start back to a row. If two shifts share a start time, the first
						// one wins.
						int[] shiftStartMinutes = new int[shifts.Rows.Count];
						for (int shiftIndex = 0; shiftIndex <= shifts.Rows.Count - 1; shiftIndex++)
						{
							String startText = CommonFunctions.FmtTime(shifts.Rows[shiftIndex]["StartTime"].ToString());
							// Start times become minutes after midnight; for example, a start of
							// 09:30 gives 9 * 60 + 30 = 570.
							shiftStartMinutes[shiftIndex] = TimeSpan.Parse(startText).Hours * 60 + TimeSpan.Parse(startText).Minutes;
						}
						DateTime prevDate = officeDate;
						prevDate = prevDate.AddDays(-1);
						DataTable previousOut = null;
						string shiftflag = "";
						DateTime morningdatetime;
						// For the first row, the previous day's Out2 must come from the database.
						// Later rows read it from dt, where the loop stores each day's final out.
						if (i == 0)
						{
							previousOut = Database.ExecuteTextDataTable(con, "Select min(Out2) as Out2 from tran_Attendance  where  convert(char(10),Dateoffice,112)='" + prevDate.ToString("yyyyMMdd") + "'  and  Empid=" + employeeSettings.Rows[0]["Empid"].ToString());
							if (previousOut.Rows[0]["Out2"] != DBNull.Value)
							{
								morningdatetime = DateTime.Parse(previousOut.Rows[0]["Out2"].ToString());
								// The seconds are forced to 59 so every punch in the same minute
								// as the previous out is excluded. An out at 06:05:12 gives a
								// cutoff of 06:05:59, and the first punch after it is taken as the
								// day's in.
								shiftflag = morningdatetime.ToString("MMM dd yyyy HH:mm:59");
							}
						}
						else
						{
							// dt.Rows[i - 1] is the preceding row in the range. It is the previous
							// calendar day only when no date is missing between the two rows.
							if (dt.Rows[i - 1]["Out2"] != DBNull.Value)
							{
								morningdatetime = DateTime.Parse(dt.Rows[i - 1]["Out2"].ToString());
								shiftflag = morningdatetime.ToString("MMM dd yyyy HH:mm:59");
							}
						}
						DataTable dtFirstIn = null;

						if (inMachinesOnly == true)
						{
							machineFilter = "  and MachineNo in(select  Distinct  MachineNo  from  mst_machineType1 where in_Out in" +
								"('In') )";
						}

						// A formatted cutoff is longer than ten characters, so this test checks
						// that a previous out was found.
						if (shiftflag.Length > 10)
						{
							try
							{
								// punchFilter carries the same cutoff into every punch query for this
								// day. It is cleared at the end of the pass.
								punchFilter = "and  punchdatetime>  '" + shiftflag + "'";
								// The first punch on the office date after the cutoff is read as
								// HH:mm text. machineFilter narrows the search to In machines when
								// inMachinesOnly is set.
								dtFirstIn = Database.ExecuteTextDataTable(con, "select " +
								"min(convert(char(5),punchdatetime,108)) as intime from Tran_MachineRawPunch where cardno ='" +
								cardNo + "' and  convert(char(10),punchdatetime,112) ='" +
								officeDate.Date.ToString("yyyyMMdd") + "'  and  punchdatetime >'" + shiftflag + "'" + machineFilter);
							}
							catch (Exception)
							{
								// If the cutoff query fails, the first punch of the date is taken
								// without the cutoff.
								dtFirstIn = Database.ExecuteTextDataTable(con, "select " +
									"min(convert(char(5),punchdatetime,108)) as intime from Tran_MachineRawPunch where cardno ='" +
									cardNo + "' and convert(char(10),punchdatetime,112) ='" +
									officeDate.Date.ToString("yyyyMMdd") + "' " + machineFilter);
							}
						}
						else
						{
							dtFirstIn = Database.ExecuteTextDataTable(con, "select min(convert(char(5),punchdatetime,108)) as " +
								"intime from Tran_MachineRawPunch where cardno ='" + cardNo +
								"' and convert(char(10),punchdatetime,112) ='" + officeDate.Date.ToString("yyyyMMdd") + "'" + machineFilter);
						}
						// MIN over no rows yields NULL, which reads as empty text, so the length
						// check skips days with no punch.
						if (dtFirstIn.Rows.Count > 0 && dtFirstIn.Rows[0]["intime"].ToString().Length > 1)
						{
							morningtime = TimeSpan.Parse(dtFirstIn.Rows[0]["intime"].ToString()).Hours * 60 + TimeSpan.Parse(dtFirstIn.Rows[0]["intime"].ToString()).Minutes;
						}

						in1 = "null";
						Out1 = "null";

						try
						{
							// On an OFF day the closest-start shift only supplies timings;
							// shiftCode stays OFF, so the day is still handled as a week off. On
							// other days shiftCode takes the chosen shift's code, which is what
							// gets saved as ShiftAttended.
							if (shiftCode.Trim() == "OFF")
							{
								// ClosestTo's result is turned into a row index with IndexOf. On
								// an OFF day, any exception here is swallowed by the outer catch,
								// which leaves shiftRows as set before this block.
								int closestStart = ClosestTo(shiftStartMinutes, morningtime);
								int index = Array.IndexOf(shiftStartMinutes, closestStart);
								string closestShiftCode = shifts.Rows[index]["ShiftCode"].ToString();
								shiftRows = shifts.Select("Shiftcode='" + closestShiftCode + "'");
							}
							else
							{
								try
								{
									// A value not found in the array gives an index of -1, so the
									// row access throws. The catch then selects the row matching
									// the current shiftCode.
									int closestStart = ClosestTo(shiftStartMinutes, morningtime);
									int index = Array.IndexOf(shiftStartMinutes, closestStart);
									string closestShiftCode = shifts.Rows[index]["ShiftCode"].ToString();
									shiftCode = closestShiftCode.Trim();
									shiftRows = shifts.Select("Shiftcode='" + closestShiftCode + "'");
								}
								catch (Exception)
								{
									shiftRows = shifts.Select("Shiftcode='" + shiftCode + "'");
								}
							}
						}
						catch (Exception)
						{
						}
						#endregion
					}

					#region Shift Timing
					// Break 2 defaults to 00:00, so the lunch window offsets are zero when no
					// shift data exists.
					string break2Start = "00:00";
					string break2End = "00:00";
					// Everything in Shift Timing needs at least one shift row. With an empty
					// master, shiftStart, shiftEnd and lunchStart stay null text, and the punch
					// window keeps its previous bounds.
					if (shifts.Rows.Count > 0)
					{
						// The shift's lunch and duplicate-punch settings are copied into the
						// employee row so that later code reads them from employeeSettings. The copy is
						// overwritten for each day.
						employeeSettings.Rows[0]["LunchDeduct_lunchbreakexceeds"] = shiftRows[0]["LunchDeduct_lunchbreakexceeds"].ToString();
						employeeSettings.Rows[0]["LunchDeductAccordingtopunch"] = shiftRows[0]["LunchDeductAccordingtopunch"].ToString();
						employeeSettings.Rows[0]["DuplidatePunchMin"] = shiftRows[0]["DuplidatePunchMin"].ToString();

						// shiftStart becomes the office date followed by the formatted start time.
						// It is the reference for lateness, early arrival and single-punch
						// fill-in.
						timeText = CommonFunctions.FmtTime(shiftRows[0]["StartTime"].ToString());
						dateTimeText = officeDate.Date.ToString("yyyy-MM-dd") + " " + timeText.ToString();
						punchWindowStart = DateTime.Parse(dateTimeText);

						shiftStart = dateTimeText;

						timeText = CommonFunctions.FmtTime(shiftRows[0]["MaxEarlyComming"].ToString());
						// Substring(0, 2) is read as hours and Substring(3, 2) as minutes, so the
						// formatted value must have that two-digit layout. With a start of 09:00
						// and MaxEarlyComming 02:30, punches count from 06:30.
						punchWindowStart = punchWindowStart.AddHours(-Double.Parse(timeText.ToString().Trim().Substring(0, 2)));
						punchWindowStart = punchWindowStart.AddMinutes(-Double.Parse(timeText.ToString().Trim().Substring(3, 2)));

						timeText = CommonFunctions.FmtTime(shiftRows[0]["EndTime"].ToString());
						dateTimeText = officeDate.Date.ToString("yyyy-MM-dd") + " " + timeText.ToString();
						punchWindowEnd = DateTime.Parse(dateTimeText);

						// The raw EndTime and StartTime are compared as decimals, and an end below
						// the start marks an overnight shift. A shift from 22.00 to 06.00
						// therefore ends on the next day.
						if (decimal.Parse(shiftRows[0]["EndTime"].ToString()) < decimal.Parse(shiftRows[0]["StartTime"].ToString()))
						{
							punchWindowEnd = punchWindowEnd.AddDays(1);
						}
						// shiftEnd keeps seconds in its text. The Substring offsets used later
						// read only its date and HH:mm parts.
						shiftEnd = punchWindowEnd.ToString("yyyy-MM-dd HH:mm:ss");

						timeText = CommonFunctions.FmtTime(shiftRows[0]["MaxLateGoing"].ToString());
						// The window end extends past the shift end by MaxLateGoing. For example,
						// an 18:00 end with 04:00 allowed lets punches until 22:00 count.
						punchWindowEnd = punchWindowEnd.AddHours(Double.Parse(timeText.ToString().Trim().Substring(0, 2)));
						punchWindowEnd = punchWindowEnd.AddMinutes(Double.Parse(timeText.ToString().Trim().Substring(3, 2)));

						// Adding a day keeps the window from being reversed, so the BETWEEN
						// queries below always get a start before their end.
						if (punchWindowEnd < punchWindowStart)
						{
							punchWindowEnd = punchWindowEnd.AddDays(1);
						}

						timeText = CommonFunctions.FmtTime(shiftRows[0]["Break1Begun"].ToString());
						lunchStart = officeDate.Date.ToString("yyyy-MM-dd") + " " + timeText.ToString();

						timeText = CommonFunctions.FmtTime(shiftRows[0]["Break1End"].ToString());
						lunchEnd = officeDate.Date.ToString("yyyy-MM-dd") + " " + timeText.ToString();

						// A lunch that crosses midnight has its end moved to the next day, so the
						// minute difference stays positive.
						if (decimal.Parse(shiftRows[0]["Break1End"].ToString()) < decimal.Parse(shiftRows[0]["Break1Begun"].ToString()))
						{
							DateTime nextDay = DateTime.Parse(lunchEnd);
							nextDay = nextDay.AddDays(1);
							lunchEnd = nextDay.ToString("yyyy-MM-dd HH:mm:ss");
						}

						// glating starts as the scheduled Break 1 length, and ggating keeps that
						// value so the excess-lunch figure can compare an actual gap with it. With
						// a 13:00 to 13:30 break, both are 30.
						glating = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(lunchStart), DateTime.Parse(lunchEnd), FirstDayOfWeek.System, FirstWeekOfYear.System);

						ggating = glating;
						// lunTime is the sum of both break durations. It is the least break time
						// deducted when a lunch gap is measured.
						lunTime = CommonFunctions.GetTotMin(shiftRows[0]["Break1Duration"].ToString().Trim()) + CommonFunctions.GetTotMin(shiftRows[0]["Break2Duration"].ToString().Trim());
						// shiftDuration is the scheduled shift length in minutes. Overtime formula
						// 2 subtracts it from the worked minutes.
						shiftDuration = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(shiftStart), DateTime.Parse(shiftEnd), FirstDayOfWeek.System, FirstWeekOfYear.System);

						#region "Break Timing"

						//Break 1
						timeText = CommonFunctions.FmtTime(shiftRows[0]["Break1Begun"].ToString());
						lunchStart = officeDate.Date.ToString("yyyy-MM-dd") + " " + timeText.ToString();
						// BK1beg restarts from the scheduled Break 1 start on the office date
						// before the allowance is taken off.
						BK1beg = DateTime.Parse(lunchStart);
						try
						{
							// Colons are turned into dots before formatting. If the shift has no
							// usable value, the error is logged and a zero allowance is used.
							timeText = CommonFunctions.FmtTime(shiftRows[0]["MaxEarlyComming2"].ToString().Replace(":", "."));
						}
						catch (Exception ex)
						{
							ThirtPartyApi.insert_Error("Process_Data:get shift", ex.Message.ToString(), con);
							timeText = CommonFunctions.FmtTime("0.00");
						}

						BK1beg = BK1beg.AddHours(-Double.Parse(timeText.ToString().Trim().Substring(0, 2)));
						BK1beg = BK1beg.AddMinutes(-Double.Parse(timeText.ToString().Trim().Substring(3, 2)));

						timeText = CommonFunctions.FmtTime(shiftRows[0]["Break1End"].ToString());
						lunchEnd = officeDate.Date.ToString("yyyy-MM-dd") + " " + timeText.ToString();
						BK1end = DateTime.Parse(lunchEnd);
						try
						{
							// The late allowance uses the same zero fallback, without logging.
							timeText = CommonFunctions.FmtTime(shiftRows[0]["MaxLateGoing2"].ToString().Replace(":", "."));
						}
						catch (Exception)
						{
							timeText = CommonFunctions.FmtTime("0.00");
						}
						BK1end = BK1end.AddHours(Double.Parse(timeText.ToString().Trim().Substring(0, 2)));
						BK1end = BK1end.AddMinutes(Double.Parse(timeText.ToString().Trim().Substring(3, 2)));

						//Break 2
						timeText = CommonFunctions.FmtTime(shiftRows[0]["Break2Begun"].ToString());
						break2Start = timeText;
						lunchStart = officeDate.Date.ToString("yyyy-MM-dd") + " " + timeText.ToString();
						BK2beg = DateTime.Parse(lunchStart);
						try
						{
							// Break 2 reuses the Break 1 allowances MaxEarlyComming2 and
							// MaxLateGoing2; no separate Break 2 allowance is read.
							timeText = CommonFunctions.FmtTime(shiftRows[0]["MaxEarlyComming2"].ToString().Replace(":", "."));
						}
						catch (Exception)
						{
							timeText = CommonFunctions.FmtTime("0.00");
						}

						// From here on, lunchStart and lunchEnd hold only the HH:mm of the widened
						// Break 1 window. With Break 1 from 13:00 to 13:30 and 00:15 allowed on
						// both sides, they become 12:45 and 13:45. The lunch-deduction and
						// shift-timing code uses these values.
						lunchStart = BK1beg.ToString("HH:mm");
						lunchEnd = BK1end.ToString("HH:mm");

						BK2beg = BK2beg.AddHours(-Double.Parse(timeText.ToString().Trim().Substring(0, 2)));
						BK2beg = BK2beg.AddMinutes(-Double.Parse(timeText.ToString().Trim().Substring(3, 2)));

						timeText = CommonFunctions.FmtTime(shiftRows[0]["Break2End"].ToString());
						// break2Start and break2End hold the Break 2 start and end as "HH:mm". The
						// lunch-deduction code uses them as minute offsets that widen the lunch
						// punch window.
						break2End = timeText;
						try { timeText = CommonFunctions.FmtTime(shiftRows[0]["MaxLateGoing2"].ToString().Replace(":", ".")); }
						catch (Exception) { timeText = CommonFunctions.FmtTime("0.00"); }
						// BK2end is the Break 2 end on the office date plus MaxLateGoing2.
						BK2end = DateTime.Parse(officeDate.Date.ToString("yyyy-MM-dd") + " " + break2End);
						BK2end = BK2end.AddHours(Double.Parse(timeText.Trim().Substring(0, 2)));
						BK2end = BK2end.AddMinutes(Double.Parse(timeText.Trim().Substring(3, 2)));

						#endregion
					}
					#endregion

					#region For In/Out Time

					// punchRange gets the first and last punch inside the day's window, the
					// highest IsManual value and a remark. The branches differ only in which
					// machines they read.
					DataTable punchRange = null;
					if (inMachinesOnly == true)
					{
						// In-machines-only mode takes the first and last punch from In machines,
						// then looks for the last punch on Out machines.
						punchRange = Database.ExecuteTextDataTable(con, "select min(punchdatetime) as intime,max(punchdatetime) as outtime, max(IsManual) as IsManual,isnull(max(remark ),'') as remark1 from Tran_MachineRawPunch where cardno ='" + cardNo + "'" +
							" and  punchdatetime between '" + punchWindowStart.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + punchWindowEnd.ToString("MMM dd yyyy HH:mm:ss") + "'  " + punchFilter + "   and MachineNo in(select  Distinct  MachineNo  from  mst_machineType1 where in_Out in('In') )");

						DataTable outPunchRange = Database.ExecuteTextDataTable(con, "select min(punchdatetime) as intime,  max(punchdatetime) as outtime,max(IsManual) as IsManual,isnull(max(remark ),'') as remark1 from Tran_MachineRawPunch where cardno ='" + cardNo + "' and punchdatetime between '" + punchWindowStart.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + punchWindowEnd.ToString("MMM dd yyyy HH:mm:ss") + "'  " + punchFilter + "  and MachineNo in (select  Distinct  MachineNo " +
							" from mst_machineType1 where in_Out in ('Out'))");
						// The Out-machine time replaces outtime only when it is later than the
						// first In punch; otherwise the In-machine outtime stays. With an in at
						// 09:02 and an Out-machine punch at 18:10, the out becomes 18:10.
						if (punchRange.Rows[0]["intime"] != DBNull.Value && outPunchRange.Rows[0]["outtime"] != DBNull.Value)
						{
							if (DateTime.Parse(punchRange.Rows[0]["intime"].ToString()) < DateTime.Parse(outPunchRange.Rows[0]["outtime"].ToString()))
							{
								punchRange.Rows[0]["outtime"] = outPunchRange.Rows[0]["outtime"];
							}
						}
					}
					else if (employeeSettings.Rows[0]["IsAutoShift"].ToString().Trim() == "True")
					{
						// The auto-shift and plain branches run the same query. punchFilter is
						// empty outside auto shift.
						punchRange = Database.ExecuteTextDataTable(con, "select min(punchdatetime) as intime, max(punchdatetime) as outtime,max(IsManual) as IsManual,isnull(max(remark ),'') as remark1 from Tran_MachineRawPunch where cardno ='" + cardNo + "'" +
								" and  punchdatetime between '" + punchWindowStart.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + punchWindowEnd.ToString("MMM dd yyyy HH:mm:ss") + "'  " + punchFilter);
					}
					else
					{
						punchRange = Database.ExecuteTextDataTable(con, "select min(punchdatetime) as intime, max(punchdatetime) as outtime,max(IsManual) as IsManual,isnull(max(remark ),'') as remark1 from Tran_MachineRawPunch where cardno ='" + cardNo + "' and punchdatetime between '" + punchWindowStart.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + punchWindowEnd.ToString("MMM dd yyyy HH:mm:ss") + "'  " + punchFilter);
					}

					try
					{
						string sqlNull = "NULL";
						punchForAttend = "";

						// All sixteen punch columns are cleared first, so a day with fewer punches
						// than on an earlier run keeps no stale values.
						Database.ExecuteText(con, "Update Tran_Attendance Set Punch1=" + sqlNull + ",Punch2=" + sqlNull + "" +
								" ,Punch3=" + sqlNull + "" +
								" ,Punch4=" + sqlNull + "" +
								",Punch5=" + sqlNull + "" +
								" ,Punch6=" + sqlNull + "" +
								",Punch7=" + sqlNull + "" +
								",Punch8=" + sqlNull + "" +
								"  ,Punch9=" + sqlNull + "" +
								",Punch10=" + sqlNull + "" +
								" ,Punch11=" + sqlNull + "" +
								" ,Punch12=" + sqlNull + "" +
								" ,Punch13=" + sqlNull + "" +
								",Punch14=" + sqlNull + "" +
								" ,Punch15=" + sqlNull + "" +
								" ,Punch16=" + sqlNull + "" +
								"        where RowId=" + dt.Rows[i]["RowId"] + "");

						if (punchRange.Rows[0]["intime"] != DBNull.Value)
						{
							// Every distinct punch in the window is read in time order. This list
							// feeds both the punch columns and allpunchs.
							DataTable dtPunch = Database.ExecuteTextDataTable(con, "select  Distinct   punchdatetime as   punchdatetime1   from Tran_MachineRawPunch where cardno ='" + cardNo + "'" +
							" and punchdatetime between '" + punchWindowStart.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + punchWindowEnd.ToString("MMM dd yyyy HH:mm:ss") + "'  " + punchFilter + " order by  punchdatetime");
							String sqlQuery = "";
							if (dtPunch.Rows.Count > 0)
							{
								// Consecutive punches closer than DuplidatePunchMin are merged:
								// the later one is deleted and the index steps back, so the next
								// punch is compared with the same kept punch. With 5 minutes and
								// punches at 09:00, 09:02, 09:04 and 09:10, both 09:02 and 09:04
								// go and 09:10 stays. A negative gap, as across midnight, removes
								// nothing.
								for (int h = 0; h < dtPunch.Rows.Count - 1; h++)
								{
									try
									{
										String duplicateText = "";
										try
										{
											// The setting is stored with a dot, so "0.05" becomes
											// "0:05" for TimeSpan.Parse. A missing column falls
											// back to one minute.
											duplicateText = employeeSettings.Rows[0]["DuplidatePunchMin"].ToString().Replace(".", ":");
										}
										catch (Exception)
										{
											duplicateText = "00:01";
										}
										TimeSpan punchTime = TimeSpan.Parse(DateTime.Parse(dtPunch.Rows[h]["punchdatetime1"].ToString()).ToString("HH:mm:ss"));
										TimeSpan nextPunchTime = TimeSpan.Parse(DateTime.Parse(dtPunch.Rows[h + 1]["punchdatetime1"].ToString()).ToString("HH:mm:ss"));
										TimeSpan duplicateSpan = TimeSpan.Parse(duplicateText);
										int duplicateMinutes = duplicateSpan.Hours * 60 + duplicateSpan.Minutes;
										int punchMinutes = punchTime.Hours * 60 + punchTime.Minutes;
										int nextPunchMinutes = nextPunchTime.Hours * 60 + nextPunchTime.Minutes;
										if ((nextPunchMinutes - punchMinutes) < duplicateMinutes && ((nextPunchMinutes - punchMinutes) > -1))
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
								// Only sixteen punch columns exist. Up to sixteen punches fill
								// them in order. With more, punch1 to punch15 take the first
								// fifteen and punch16 takes the last, so 20 punches keep the first
								// 15 and the 20th. allpunchs still lists every punch.
								String sqPunch = " Update Tran_Attendance Set ";
								for (int x = 0; x <= dtPunch.Rows.Count - 1; x++)
								{
									punchForAttend = punchForAttend + DateTime.Parse(dtPunch.Rows[x]["punchdatetime1"].ToString()).ToString("HH:mm") + " ";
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
								// The trailing comma of the last assignment is removed before the
								// WHERE clause is added.
								sqlQuery = sqPunch.Remove((sqPunch.Length) - 1, 1) + "  where RowId=" + dt.Rows[i]["RowId"] + "  ";
								sqlQuery += " ";
							}

							// Any failure while storing punches is swallowed, and the day's
							// calculation continues from punchRange.
							Database.ExecuteText(con, sqlQuery);
						}
					}
					catch (Exception)
					{
					}

					machineFilter = "";
					if (punchRange.Rows[0]["intime"] != DBNull.Value)
					{
						// The remark is cut to 40 characters only when it is longer than 45. A
						// 50-character remark keeps 40 characters, and one of 45 is kept whole.
						remark = punchRange.Rows[0]["remark1"].ToString();
						if (remark.Length > 45)
						{
							remark = remark.Substring(0, 40);
						}

						in1 = DateTime.Parse(punchRange.Rows[0]["intime"].ToString()).ToString("yyyy-MM-dd HH:mm");

						// Equal first and last times mean a single punch, which is reported as Mis
						// Punch with no out.
						if (DateTime.Parse(punchRange.Rows[0]["intime"].ToString()) != DateTime.Parse(punchRange.Rows[0]["outtime"].ToString()))
						{
							Out1 = DateTime.Parse(punchRange.Rows[0]["outtime"].ToString()).ToString("yyyy-MM-dd HH:mm");

							TimeSpan inClock = TimeSpan.Parse(in1.Substring(11, 5));
							TimeSpan outClock = TimeSpan.Parse(Out1.Substring(11, 5));
							// The duplicate test runs only when the out clock time is not before
							// the in clock time, so an out after midnight is never dropped here.
							// With DuplidatePunchMin 00:05, an in at 09:00 and an out at 09:03
							// differ by 3 minutes, so the out is dropped.
							if (outClock >= inClock)
							{
								String duplicateText = employeeSettings.Rows[0]["DuplidatePunchMin"].ToString().Replace(".", ":");
								TimeSpan duplicateSpan = TimeSpan.Parse(duplicateText);
								int duplicateMinutes = duplicateSpan.Hours * 60 + duplicateSpan.Minutes;

								int inMinutes = inClock.Hours * 60 + inClock.Minutes;
								int outMinutes = outClock.Hours * 60 + outClock.Minutes;

								if (outMinutes - inMinutes <= duplicateMinutes)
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

					// With only two punches tracked, the last punch moves to the final-out slot out2
					// and Out1 is left empty. In2 is never set in this method, so this always runs
					// when an out exists.
					if (out2 == "null" && Out1 != "null" && In2 == "null")
					{
						out2 = Out1;
						Out1 = "null";
					}

					#endregion

					#region Working Hours & Working Duration According To isAuto Shift

					// lunchDeduct is filled only by formulas 2 and 3. Formula 1 adds it while it
					// is still 0.
					int lunchDeduct = 0;
					string workHourCalc = "";
					if (employeeSettings.Rows[0]["IsAutoShift"].ToString().Trim() == "True")
					{
						if (shiftCode.Trim() == "OFF")
						{
							if (shifts.Rows.Count > 0)
							{
								// Both branches read WorkHrCalc from the chosen shift shiftRows. 1 sums
								// paired punches, 2 deducts lunch only when it runs over, and 3
								// always deducts lunch.
								workHourCalc = shiftRows[0]["WorkHrCalc"].ToString();
							}
						}
						else
						{
							if (shifts.Rows.Count > 0)
							{
								workHourCalc = shiftRows[0]["WorkHrCalc"].ToString();
							}
						}
					}
					else
					{
						if (shiftCode.Trim() == "OFF")
						{
							if (shifts.Rows.Count > 0)
							{
								workHourCalc = shiftRows[0]["WorkHrCalc"].ToString();
							}
						}
						else
						{
							if (shifts.Rows.Count > 0)
							{
								workHourCalc = shiftRows[0]["WorkHrCalc"].ToString();
							}
						}
					}

					// Requiredpunch 0 or 1 fills missing punches from the shift. No punch gives
					// the full shift. A single punch later than the shift end becomes the out,
					// with the shift start as the in; an earlier single punch stays as the in,
					// with the shift end as the out. With a 09:00 to 18:00 shift, one punch at
					// 19:10 gives 09:00 to 19:10.
					if ((employeeSettings.Rows[empRow]["Requiredpunch"].ToString().Trim()).Equals("0") || (employeeSettings.Rows[empRow]["Requiredpunch"].ToString().Trim()).Equals("1"))
					{
						if (in1 == "null")
						{
							in1 = shiftStart;
							out2 = shiftEnd;
						}
						if (in1 != "null" && out2 == "null")
						{
							if (DateTime.Parse(in1) > DateTime.Parse(shiftEnd))
							{
								out2 = in1;
								in1 = shiftStart;
							}
							else
							{
								out2 = shiftEnd;
							}
						}
					}

					// Formula 1 adds up the time between paired punches. It reads every punch in
					// the window again, without punchFilter or the machine filter.
					if (workHourCalc == "1")
					{
						try
						{
							Int64 totalhours = 0;
							DataTable dayPunches = Database.ExecuteTextDataTable(con, "select Distinct left(convert(varchar,PunchDatetime,120),16) as  punchdatetime   from Tran_MachineRawPunch where cardno ='" + cardNo + "'" + " and punchdatetime between '" + punchWindowStart.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + punchWindowEnd.ToString("MMM dd yyyy HH:mm:ss") + "'" + " Order by  punchdatetime ");
							if (dayPunches.Rows.Count > 0)
							{
								if (dayPunches.Rows.Count >= 2)
								{
									// The same duplicate merge used for the punch columns is
									// repeated on this list, so the pairs below are formed from
									// merged punches.
									for (int h5 = 0; h5 < dayPunches.Rows.Count - 1; h5++)
									{
										try
										{
											String duplicateText = "";
											try
											{
												duplicateText = shifts.Rows[0]["DuplidatePunchMin"].ToString().Replace(".", ":");
											}
											catch (Exception)
											{
												duplicateText = "00:01";
											}
											TimeSpan punchTime = TimeSpan.Parse(DateTime.Parse(dayPunches.Rows[h5]["punchdatetime"].ToString()).ToString("HH:mm:ss"));
											TimeSpan nextPunchTime = TimeSpan.Parse(DateTime.Parse(dayPunches.Rows[h5 + 1]["punchdatetime"].ToString()).ToString("HH:mm:ss"));
											TimeSpan duplicateSpan = TimeSpan.Parse(duplicateText);
											int duplicateMinutes = duplicateSpan.Hours * 60 + duplicateSpan.Minutes;
											int punchMinutes = punchTime.Hours * 60 + punchTime.Minutes;
											int nextPunchMinutes = nextPunchTime.Hours * 60 + nextPunchTime.Minutes;
											if ((nextPunchMinutes - punchMinutes) < duplicateMinutes && ((nextPunchMinutes - punchMinutes) > -1))
											{
												DataRow row = dayPunches.Rows[h5 + 1];
												dayPunches.Rows.Remove(row);
												dayPunches.AcceptChanges();
												h5 = h5 - 1;
											}
										}
										catch (Exception)
										{ }
									}

									// Punches pair as in and out, (0,1), (2,3) and so on, and an
									// odd last punch adds nothing. Punches at 09:00, 13:00, 14:00
									// and 18:00 add 240 + 240 = 480 minutes.
									for (int i55 = 0; i55 < dayPunches.Rows.Count - 1; i55 = i55 + 2)
									{
										String duplicateText = "";
										try
										{
											duplicateText = shifts.Rows[0]["DuplidatePunchMin"].ToString().Replace(".", ":");
										}
										catch (Exception)
										{
											duplicateText = "00:01";
										}
										TimeSpan punchTime = TimeSpan.Parse(DateTime.Parse(dayPunches.Rows[i55]["punchdatetime"].ToString()).ToString("HH:mm:ss"));
										TimeSpan nextPunchTime = TimeSpan.Parse(DateTime.Parse(dayPunches.Rows[i55 + 1]["punchdatetime"].ToString()).ToString("HH:mm:ss"));
										TimeSpan duplicateSpan = TimeSpan.Parse(duplicateText);
										int duplicateMinutes = duplicateSpan.Hours * 60 + duplicateSpan.Minutes;
										int punchMinutes = punchTime.Hours * 60 + punchTime.Minutes;
										int nextPunchMinutes = nextPunchTime.Hours * 60 + nextPunchTime.Minutes;
										// Both branches add the pair. A pair closer than
										// DuplidatePunchMin also moves the index on by one more,
										// so the next pair starts three rows later.
										if ((nextPunchMinutes - punchMinutes) < duplicateMinutes && ((nextPunchMinutes - punchMinutes) > 0))
										{
											totalhours = totalhours + DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(DateTime.Parse(dayPunches.Rows[i55]["punchdatetime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss")), DateTime.Parse(DateTime.Parse(dayPunches.Rows[i55 + 1]["punchdatetime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss")), FirstDayOfWeek.System, FirstWeekOfYear.System);
											i55 = i55 + 1;
										}
										else
										{
											totalhours = totalhours + DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(DateTime.Parse(dayPunches.Rows[i55]["punchdatetime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss")), DateTime.Parse(DateTime.Parse(dayPunches.Rows[i55 + 1]["punchdatetime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss")), FirstDayOfWeek.System, FirstWeekOfYear.System);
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

					// Formula 3 takes the time from the in to the final out and then always takes
					// lunch away.
					if (workHourCalc == "3")
					{
						if (out2 != "null")
						{
							try
							{
								WorkingDur = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(out2), FirstDayOfWeek.System, FirstWeekOfYear.System);
							}
							catch (Exception)
							{ }
						}

						try
						{
							// By punch, lunchDeduct starts as the widened lunch window length.
							// Lunch punches are searched in that window, pushed out further by the
							// Break 2 times read as minutes, and if they span more than the window
							// only the excess is deducted. With 12:45 to 13:45 (60) and lunch
							// punches at 12:50 and 14:10 (80), 20 minutes come off. A span of 60
							// or less, or no lunch punch, deducts the full 60.
							if (employeeSettings.Rows[0]["LunchDeductAccordingtopunch"].ToString() == "1")
							{
								// lunchStart and lunchEnd are HH:mm here, so they parse as times
								// of day. When no shift was loaded they are null text, parsing
								// throws, and WorkingDur is left as measured.
								TimeSpan breakStart = TimeSpan.Parse(lunchStart);
								TimeSpan breakEnd = TimeSpan.Parse(lunchEnd);
								lunchDeduct = breakEnd.Subtract(breakStart).Hours * 60 + breakEnd.Subtract(breakStart).Minutes;
								int break2StartMinutes = TimeSpan.Parse(break2Start).Hours * 60 + TimeSpan.Parse(break2Start).Minutes;
								int break2EndMinutes = TimeSpan.Parse(break2End).Hours * 60 + TimeSpan.Parse(break2End).Minutes;
								DateTime shiftStartDate = DateTime.Parse(shiftStart);
								// The search window takes its start date from shiftStart and its
								// end date from shiftEnd.
								DateTime lunchStartAt = DateTime.Parse(shiftStartDate.ToString("yyyy-MM-dd") + " " + lunchStart);
								DateTime windowStart = lunchStartAt.AddMinutes(-break2StartMinutes);
								DateTime shiftEndDate = DateTime.Parse(shiftEnd);
								DateTime lunchEndAt = DateTime.Parse(shiftEndDate.ToString("yyyy-MM-dd") + " " + lunchEnd);
								DateTime windowEnd = lunchEndAt.AddMinutes(break2EndMinutes);

								DataTable lunchPunches = Database.ExecuteTextDataTable(con, "select min(punchdatetime) as intime, max(punchdatetime) as outtime,max(IsManual) as IsManual,isnull(max(remark ),'') as remark1 from Tran_MachineRawPunch where cardno ='" + cardNo + "'" +
											" and  punchdatetime between '" + windowStart.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + windowEnd.ToString("MMM dd yyyy HH:mm:ss") + "'   ");
								if (lunchPunches.Rows[0]["intime"] != DBNull.Value)
								{
									if (DateTime.Parse(lunchPunches.Rows[0]["intime"].ToString()) != DateTime.Parse(lunchPunches.Rows[0]["outtime"].ToString()))
									{
										TimeSpan firstLunchPunch = TimeSpan.Parse(DateTime.Parse(lunchPunches.Rows[0]["intime"].ToString()).ToString("HH:mm"));
										TimeSpan lastLunchPunch = TimeSpan.Parse(DateTime.Parse(lunchPunches.Rows[0]["outtime"].ToString()).ToString("HH:mm"));
										int total = lastLunchPunch.Subtract(firstLunchPunch).Hours * 60 + lastLunchPunch.Subtract(firstLunchPunch).Minutes;
										if (total > lunchDeduct)
										{
											lunchDeduct = total - lunchDeduct;
										}
									}
								}
								// The deduction is taken only when it is positive and smaller than
								// the time worked, so the result always stays above zero.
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
								// Without the by-punch flag, the fixed window length is taken off,
								// so 540 minutes with a 60-minute window become 480.
								TimeSpan breakStart = TimeSpan.Parse(lunchStart);
								TimeSpan breakEnd = TimeSpan.Parse(lunchEnd);
								lunchDeduct = breakEnd.Subtract(breakStart).Hours * 60 + breakEnd.Subtract(breakStart).Minutes;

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

					// Formula 2 deducts lunch only when LunchDeduct_lunchbreakexceeds is 1 and the
					// lunch punches span longer than the window, and then only the excess. With a
					// 60-minute window, lunch punches 80 minutes apart take off 20 minutes.
					// Punches 50 minutes apart, or no lunch punch, take off nothing.
					if (workHourCalc == "2")
					{
						if (out2 != "null")
						{
							try
							{
								WorkingDur = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(out2), FirstDayOfWeek.System, FirstWeekOfYear.System);
							}
							catch (Exception)
							{ }
						}
						try
						{
							if (employeeSettings.Rows[0]["LunchDeduct_lunchbreakexceeds"].ToString() == "1")
							{
								TimeSpan breakStart = TimeSpan.Parse(lunchStart);
								TimeSpan breakEnd = TimeSpan.Parse(lunchEnd);
								lunchDeduct = breakEnd.Subtract(breakStart).Hours * 60 + breakEnd.Subtract(breakStart).Minutes;
								int break2StartMinutes = TimeSpan.Parse(break2Start).Hours * 60 + TimeSpan.Parse(break2Start).Minutes;
								int break2EndMinutes = TimeSpan.Parse(break2End).Hours * 60 + TimeSpan.Parse(break2End).Minutes;
								DateTime shiftStartDate = DateTime.Parse(shiftStart);
								DateTime lunchStartAt = DateTime.Parse(shiftStartDate.ToString("yyyy-MM-dd") + " " + lunchStart);
								DateTime windowStart = lunchStartAt.AddMinutes(-break2StartMinutes);
								DateTime shiftEndDate = DateTime.Parse(shiftEnd);
								DateTime lunchEndAt = DateTime.Parse(shiftEndDate.ToString("yyyy-MM-dd") + " " + lunchEnd);
								DateTime windowEnd = lunchEndAt.AddMinutes(break2EndMinutes);
								DataTable lunchPunches = Database.ExecuteTextDataTable(con, "select min(punchdatetime) as intime, max(punchdatetime) as outtime,max(IsManual) as IsManual,isnull(max(remark ),'') as remark1 from Tran_MachineRawPunch where cardno ='" + cardNo + "'" +
											" and  punchdatetime between '" + windowStart.ToString("MMM dd yyyy HH:mm:ss") + "' and '" + windowEnd.ToString("MMM dd yyyy HH:mm:ss") + "'   ");
								if (lunchPunches.Rows[0]["intime"] != DBNull.Value)
								{
									if (DateTime.Parse(lunchPunches.Rows[0]["intime"].ToString()) != DateTime.Parse(lunchPunches.Rows[0]["outtime"].ToString()))
									{
										TimeSpan firstLunchPunch = TimeSpan.Parse(DateTime.Parse(lunchPunches.Rows[0]["intime"].ToString()).ToString("HH:mm"));
										TimeSpan lastLunchPunch = TimeSpan.Parse(DateTime.Parse(lunchPunches.Rows[0]["outtime"].ToString()).ToString("HH:mm"));
										int total = lastLunchPunch.Subtract(firstLunchPunch).Hours * 60 + lastLunchPunch.Subtract(firstLunchPunch).Minutes;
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
					// OFF days default to week off, and any in punch makes the day POW. With an
					// out, the worked minutes are recomputed from in to out, replacing the formula
					// result.
					if (shiftCode == "OFF")
					{
						WoValue = 1;
						dayStatus = "WO";
						if (in1 != "null")
						{
							dayStatus = "POW";
							if (out2 != "null")
							{
								WorkingDur = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(out2), FirstDayOfWeek.System, FirstWeekOfYear.System);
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
					else if (in1 != "null")
					{
						// A single punch is first graded present, with its time compared to the
						// shift start. The single-punch policy further down can override this.
						if (in1 != "null" && out2 == "null")
						{
							EarlyArrival = 0;
							dayStatus = "P";
							PresentValue = 1;
							Int64 sqlLate = 0;
							if (shiftCode != "IGN" || shiftCode != "OFF")
							{
								// DateDiff from the in to the shift start is positive when the
								// employee came early and negative when late. With a 09:00 start
								// and an in at 09:20 the value is -20, which counts as late when
								// 20 exceeds GetTotMin of LateHour.
								sqlLate = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(shiftStart), FirstDayOfWeek.Monday, FirstWeekOfYear.System);
								if (sqlLate > 0)
								{
									EarlyArrival = sqlLate;
								}
								else if (Math.Abs(sqlLate) > CommonFunctions.GetTotMin(employeeSettings.Rows[0]["LateHour"].ToString()))
								{
									LateArrival = Math.Abs(sqlLate);
								}
							}
						}

						if (out2 != "null" && in1 != "null")
						{
							// With both punches, only early arrival is set here. Lateness for this
							// case comes from the present-duration branch and the later Late
							// Arrival region.
							Int64 sqlLate = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(shiftStart), FirstDayOfWeek.Monday, FirstWeekOfYear.System);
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
							// Policy times are stored with a dot as separator, so "8.30" becomes
							// "8:30" before parsing.
							string presentText = employeeSettings.Rows[0]["PresentDuration"].ToString();
							string halfDayText = employeeSettings.Rows[0]["HalfDayWorkHour"].ToString();
							string halfDayAbsentText = employeeSettings.Rows[0]["HalfDayAbsentHour"].ToString();
							// halfDayText is overwritten with HalfDayAbsentHour, so HalfDayWorkHour is
							// never used and halfdayhour equals halfdayabsenthour.
							halfDayText = halfDayAbsentText;
							halfDayText = halfDayText.Replace(".", ":");
							halfDayAbsentText = halfDayAbsentText.Replace(".", ":");
							presentText = presentText.Replace(".", ":");
							TimeSpan halfDaySpan = TimeSpan.Parse(halfDayText);
							int halfdayabsenthour = 0;
							TimeSpan halfDayAbsentSpan = TimeSpan.Parse(halfDayAbsentText);
							halfdayabsenthour = halfDayAbsentSpan.Hours * 60 + halfDayAbsentSpan.Minutes;
							int halfdayhour = halfDaySpan.Hours * 60 + halfDaySpan.Minutes;
							TimeSpan presentSpan = TimeSpan.Parse(presentText);
							int presenthour = presentSpan.Hours * 60 + presentSpan.Minutes;

							// These checks run in order and later ones win. At least presenthour
							// gives P. Less than presenthour gives P/2, so exactly presenthour
							// stays P. Below halfdayabsenthour gives A. Example: with
							// PresentDuration 08:00 and HalfDayAbsentHour 04:00, 300 minutes gives
							// P/2 and 200 minutes gives A.
							if (WorkingDur >= presenthour && shiftCode != "OFF")
							{
								dayStatus = "P";
								PresentValue = 1;
								AbsentValue = 0;
							}
							if ((WorkingDur < presenthour) && (presenthour >= halfdayhour) && (halfdayhour >= 0 && shiftCode != "OFF"))
							{
								dayStatus = "P/2";
								PresentValue = 0.5;
								AbsentValue = 0.5;
							}

							if ((WorkingDur < halfdayabsenthour) && shiftCode != "OFF")
							{
								dayStatus = "A";
								PresentValue = 0;
								AbsentValue = 1;
							}

							// An absent grade clears ERR, so a Mis Punch note does not stay on an
							// absent day.
							if (dayStatus == "A")
							{
								ERR = "";
							}
						}
						catch (Exception)
						{
						}

						// absentonsinglePunch sets what a lone punch is worth. A value of 1 makes
						// the day absent, 2 makes it half present, and anything else makes it
						// fully present with MIS noted.
						if (in1 != "null" && out2 == "null")
						{
							if (employeeSettings.Rows[0]["absentonsinglePunch"].ToString() == "1")
							{
								PresentValue = 0;
								AbsentValue = 1;
								dayStatus = "A";
								ERR = "Due to Single Punch";
							}
							else if (employeeSettings.Rows[0]["absentonsinglePunch"].ToString() == "2")
							{
								PresentValue = 0.5;
								AbsentValue = 0.5;
								dayStatus = "P/2";
								ERR = "Due to Single Punch";
							}
							else
							{
								EarlyArrival = 0;
								dayStatus = "P";
								ERR = "MIS";
								AbsentValue = 0;
								PresentValue = 1;
							}

							// Lateness is recomputed for the single punch, except on IGN days.
							Int64 sqlLateSingle = 0;
							if (shiftCode != "IGN")
							{
								sqlLateSingle = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(shiftStart), FirstDayOfWeek.Monday, FirstWeekOfYear.System);
								if (sqlLateSingle > 0)
								{
									EarlyArrival = sqlLateSingle;
								}
								else if (Math.Abs(sqlLateSingle) > CommonFunctions.GetTotMin(employeeSettings.Rows[0]["LateHour"].ToString()))
								{
									LateArrival = Math.Abs(sqlLateSingle);
								}
							}
						}
						else
						{
							#region "Missing IN or OUT"

							if (out2 != "null" && in1 != "null")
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

							// The late, early, lunch and overtime figures here are computed only
							// when the day is not IGN and the worked minutes reach
							// PresentDuration.
							if (shiftCode != "IGN" && WorkingDur >= CommonFunctions.GetTotMin(employeeSettings.Rows[empRow]["PresentDuration"].ToString()))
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
								lateComing = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(shiftStart), FirstDayOfWeek.System, FirstWeekOfYear.System);
								if (lateComing > 0)
								{
									EarlyArrival = lateComing;
								}
								else if (Math.Abs(lateComing) > CommonFunctions.GetTotMin(employeeSettings.Rows[empRow]["latehour"].ToString()))
								{
									LateArrival = Math.Abs(lateComing);
								}

								// earlyGoing runs from the shift end to the final out and is
								// negative when the employee leaves early. With an 18:00 end and
								// an out at 17:30 it is -30, which counts as EarlyDeparture when
								// 30 exceeds the EarlyHour grace.
								earlyGoing = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(shiftEnd), DateTime.Parse(out2), FirstDayOfWeek.System, FirstWeekOfYear.System);
								if (earlyGoing < 0 && Math.Abs(earlyGoing) > CommonFunctions.GetTotMin(employeeSettings.Rows[empRow]["EarlyHour"].ToString()))
								{
									EarlyDeparture = Math.Abs(earlyGoing);
								}
								dayStatus = "P";
								PresentValue = 1;

								// Overtime needs OverTime set to True. Formula 1 counts minutes
								// after the shift end; formula 2 counts worked minutes beyond the
								// shift length; formula 3 counts early arrival plus minutes after
								// the shift end, less excess lunch. A negative result becomes 0.
								if (employeeSettings.Rows[empRow]["OverTime"].ToString().Trim().ToUpper().Equals("TRUE"))
								{
									if (employeeSettings.Rows[empRow]["otFormula"].ToString().Trim().Equals("1"))
									{
										OTduration = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(shiftEnd), DateTime.Parse(out2), FirstDayOfWeek.System, FirstWeekOfYear.System);
									}
									else if (employeeSettings.Rows[empRow]["otFormula"].ToString().Trim().Equals("2"))
									{
										OTduration = WorkingDur - shiftDuration;
									}
									else if (employeeSettings.Rows[empRow]["otFormula"].ToString().Trim().Equals("3"))
									{
										OTduration = EarlyArrival + DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(shiftEnd), DateTime.Parse(out2), FirstDayOfWeek.System, FirstWeekOfYear.System) - ExcLunchHr;
									}
									if (OTduration < 0)
									{
										OTduration = 0;
									}
									// OtAmount is the overtime minutes times otrate per hour, so
									// 90 minutes at a rate of 120 give 180.
									OtAmount = Double.Parse(OTduration.ToString()) * (Double.Parse(employeeSettings.Rows[empRow]["otrate"].ToString()) / 60);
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
						if (shiftCode.Trim() != "OFF")
						{
							// The start and end are reshaped into MM/dd/yyyy HH:mm by fixed
							// offsets. Both lunch values take shiftEnd's date and the HH:mm times
							// of the widened Break 1 window.
							ShiftStartTime = shiftStart.Substring(5, 2) + "/" + shiftStart.Substring(8, 2) + "/" + shiftStart.Substring(0, 4) + " " + shiftStart.Substring(11, 5);
							ShiftEndTime = shiftEnd.Substring(5, 2) + "/" + shiftEnd.Substring(8, 2) + "/" + shiftEnd.Substring(0, 4) + " " + shiftEnd.Substring(11, 5);
							LunchStartTime = shiftEnd.Substring(5, 2) + "/" + shiftEnd.Substring(8, 2) + "/" + shiftEnd.Substring(0, 4) + "  " + lunchStart;
							LunchEndTime = shiftEnd.Substring(5, 2) + "/" + shiftEnd.Substring(8, 2) + "/" + shiftEnd.Substring(0, 4) + "  " + lunchEnd;
							ShiftStartTime = "'" + ShiftStartTime + "'";
							ShiftEndTime = "'" + ShiftEndTime + "'";
							LunchStartTime = "'" + LunchStartTime + "'";
							LunchEndTime = "'" + LunchEndTime + "'";
						}
						else
						{
							// Week-off rows store no shift or lunch times.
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
						// A twoShiftinaday value of 1 records the actual punches inside each break
						// window in the Break columns.
						if (employeeSettings.Rows[0]["twoShiftinaday"].ToString().Trim() == "1")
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
								// gatePass is the clock-time minutes between the first and last
								// Break 1 punch, with a floor of 0. A single punch inside the
								// window writes only the Break 1 in columns, with a gate pass of
								// 0.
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
						if (employeeSettings.Rows[0]["twoShiftinaday"].ToString().Trim() == "1")
						{
							// The Break 2 search also applies punchFilter. Its two updates mirror
							// those of Break 1 but without mGatePass.
							dtBreak2 = Database.ExecuteTextDataTable(con, "select min(punchdatetime) as intime, max(punchdatetime) as outtime from Tran_MachineRawPunch where cardno ='" + cardNo + "' and punchdatetime Between  '" + BK2beg.ToString("yyyy-MM-dd HH:mm") + "' and '" + BK2end.ToString("yyyy-MM-dd HH:mm") + "'  " + punchFilter);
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
					// sqlIn1 and sqlOut2 are the quoted SQL forms. Their lengths are also used
					// later to tell a real time from the null text.
					if (in1 != "null")
					{
						sqlIn1 = in1;
						sqlIn1 = "'" + sqlIn1 + "'";
					}
					else
					{
						sqlIn1 = "null";
					}
					if (out2 != "null")
					{
						sqlOut2 = out2;
						sqlOut2 = "'" + sqlOut2 + "'";
					}
					else
					{
						sqlOut2 = "null";
					}
					// Out1 is quoted when it holds a time and otherwise written as NULL. After the
					// move to out2 it normally holds the null text.
					if (Out1.Length > 5)
					{
						Out1 = "'" + Out1 + "'";
					}
					else
					{
						Out1 = "null";
					}
					// A day with no leave, present, holiday or week-off value is marked fully
					// absent.
					if (LeaveValue == 0 && PresentValue == 0 && HolidayValue == 0 && WoValue == 0)
					{
						AbsentValue = 1;
					}
					// TotalLoss is the sum of late, early and lunch minutes as they stand at this
					// point.
					TotalLoss = LateArrival + EarlyDeparture + LunchLateArrival + LunchEarlyDeparture;
					// From here on, these values carry their SQL quotes. Any Substring on them is
					// offset by one, for example in1.Substring(12,5) is the HH:mm part.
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
					if (in1 != "null")
					{
						in1 = "'" + in1 + "'";
					}
					if (In2 != "null")
					{
						In2 = "'" + In2 + "'";
					}
					if (out2 != "null")
					{
						out2 = "'" + out2 + "'";
					}

					#region Late Arrival
					// Late arrival is recomputed here from the quoted in1 and shiftStart.
					if (in1 != "null")
					{
						try
						{
							string shiftStartValue = shiftStart.Substring(1, shiftStart.Length - 2);
							string shiftStartHm = shiftStart.Substring(12, 5);
							string inHm = in1.Substring(12, 5);
							string inValue = in1.Substring(1, in1.Length - 2);
							string lateHour = employeeSettings.Rows[0]["LateHour"].ToString().Replace(".", ":");
							string earlyHour = employeeSettings.Rows[0]["EarlyHour"].ToString().Replace(".", ":");
							// The whole grace in minutes is used, so only a grace of 00:00
							// disables late marking.
							int lateGrace = (int)TimeSpan.Parse(lateHour).TotalMinutes;
							int earlyGrace = TimeSpan.Parse(earlyHour).Minutes;
							if (inValue.Length > 10)
							{
								// The hours part is turned into minutes only when positive and
								// then added to the minutes part, so 10:25 against 09:00 gives 25
								// + 60 = 85. An early arrival gives a negative span, which is
								// clamped to 0.
								int lateMinutes = DateTime.Parse(inValue).Subtract(DateTime.Parse(shiftStartValue)).Minutes;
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
							// Lateness within LateHour (hours * 60 + minutes) is forgiven
							// entirely; beyond it, the full clock difference counts. With LateHour
							// 0.15 read as 0:15, an in at 09:20 against 09:00 is 20 minutes, above
							// 15, so LateArrival is 20.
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
					// On OFF days chkativelate decides whether lateness still applies. A value of
					// 0, or a missing one, makes the day a plain week off whose worked minutes all
					// count as overtime and overstay.
					if (shiftCode.Trim() == "OFF")
					{
						int offChkLate = 0;
						try
						{
							offChkLate = int.Parse(employeeSettings.Rows[0]["chkativelate"].ToString());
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
							dayStatus = "WO";
							ERR = "Week OFF";
						}
						// With chkativelate 1 the day keeps its late figures and is only marked
						// absent here. The week-off rules below can still change that.
						if (offChkLate == 1)
						{
							AbsentValue = 1;
						}
						if (in1 != "null")
						{
							dayStatus = "POW";
						}
					}
					#endregion

					#region Holiday
					// checkHoliday is set to 1 before the loop, so this holiday block runs for
					// each day.
					if (checkHoliday == 1)
					{
						// punchRange is reused for the holiday rows on this date for any employee.
						// An empty result means there is no holiday on this date.
						punchRange = Database.ExecuteTextDataTable(con, "SELECT holidaydate as holidayDate,Empid,IsAdjustment  from dbo.Mst_Holiday where convert(char(8),holidaydate,112)='" + officeDate.ToString("yyyyMMdd") + "'");
						if (punchRange.Rows.Count > 0)
						{
							isAdjustment = 0;
							try
							{
								// LIKE matches the employee id anywhere in the Empid text, so the
								// exact match on the comma-split list below decides. With Empid 12
								// and a list of 5,112, the LIKE matches but the Find fails, so the
								// day is not a holiday for this employee.
								DataTable dtholiday = Database.ExecuteTextDataTable(con, "Select  * from  dbo.Mst_Holiday  Where  cast(Empid as nvarchar(max)) like '%" + employeeSettings.Rows[0]["Empid"].ToString() + "%'  and convert(char(8),holidaydate,112)='" + officeDate.ToString("yyyyMMdd") + "'");
								if (dtholiday.Rows.Count > 0)
								{
									// An IsAdjustment of True or 1 lets a holiday that falls on a
									// week off keep its week-off value; this is checked after the
									// notifications.
									if (dtholiday.Rows[0]["IsAdjustment"].ToString() == "True" || dtholiday.Rows[0]["IsAdjustment"].ToString() == "1")
									{
										isAdjustment = 1;
									}
									else
									{
										isAdjustment = 0;
									}
									string[] holidayEmpIds = dtholiday.Rows[0]["empid"].ToString().Split(new[] { ',' }, StringSplitOptions.None);
									string stringToFind = employeeSettings.Rows[0]["Empid"].ToString();
									string foundEmpId = Array.Find(holidayEmpIds, element => element == stringToFind);
									if (punchRange.Rows.Count > 0 && employeeSettings.Rows[0]["Empid"].ToString().Trim() == foundEmpId)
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

						// A holiday is HLD with no punch and POH with one. With an out, all
						// positive in-to-out time becomes OTduration, whatever the OverTime
						// setting.
						if (isworkingholiday)
						{
							HolidayValue = 1;
							AbsentValue = 0;
							dayStatus = "HLD";
							ERR = "Holiday";
							if (in1 != "null")
							{
								HolidayValue = 1;
								PresentValue = 0;
								dayStatus = "POH";
								ERR = "POH";
								if (out2 != "null")
								{
									try
									{
										WorkingDur = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(in1), DateTime.Parse(out2), FirstDayOfWeek.System, FirstWeekOfYear.System);
									}
									catch (Exception)
									{
									}
									if (In2 != "null")
									{
										glating = DateAndTime.DateDiff(DateInterval.Minute, DateTime.Parse(Out1), DateTime.Parse(In2), FirstDayOfWeek.System, FirstWeekOfYear.System);
										WorkingDur = WorkingDur - glating;
										if (employeeSettings.Rows[empRow]["OverStay"].ToString().Trim().ToUpper().Equals("TRUE"))
										{
											OSduration = WorkingDur;
										}
										if (employeeSettings.Rows[empRow]["OverTime"].ToString().Trim().ToUpper().Equals("TRUE"))
										{
											OTduration = WorkingDur;
											OtAmount = Double.Parse(OTduration.ToString()) * (Double.Parse(employeeSettings.Rows[empRow]["otrate"].ToString()) / 60);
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
								" <='" + officeDate.ToString("yyyyMMdd") + "' and  convert(char(10),Todate,112) >='" + officeDate.ToString("yyyyMMdd") + "' and ApprovedStatus='Approved' and   year(Fromdate)<="
								+ leaveDate.Year.ToString() + "  and  year(Todate)>=" + leaveDate.Year.ToString() + "  ANd Empid=" +
								employeeSettings.Rows[0]["empid"].ToString());
					// Leave keeps the holiday or week-off value only when the leave type's Holiday
					// or Weekoff flag allows it. Otherwise both are cleared, and leaveNotWo stops
					// the minimum-present rule below from restoring WO.
					if (dtleave.Rows.Count > 0)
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
							leaveNotWo = 1;
							WoValue = 0;
						}
						// The duration checks run in order, and a later match overwrites an
						// earlier one: Full Day, Half Day, Quarter, then Three Fourth. Each match
						// also writes LeaveValue, leaveamount and LeaveCode to the row at once.
						if (dtleave.Rows[0]["Dur4"].ToString().Trim() == "Full Day")
						{
							LeaveValue = 1;
							AbsentValue = 0;
							PresentValue = 0;
							ERR = dtleave.Rows[0]["LTypeCode"].ToString();
							dayStatus = dtleave.Rows[0]["LTypeCode"].ToString();
							try
							{
								Database.ExecuteTextDataTable(con, "Update Tran_attendance set LeaveValue=1,leaveamount=1,LeaveCode= '" + dtleave.Rows[0]["LTypeCode"].ToString().Replace("'", "''") + "' where RowID=" + dt.Rows[i]["RowId"].ToString());
							}
							catch (Exception)
							{
							}
						}
						// Partial leaves set leaveStatus, which later replaces both the day status
						// and the remark. A half day without a punch is half leave and half
						// absent; with a punch it is half leave and half present.
						if (dtleave.Rows[0]["Dur2"].ToString().Trim() == "Half Day")
						{
							LeaveValue = 0.5;
							if (in1 == "null")
							{
								AbsentValue = 0.5;
								PresentValue = 0;
								ERR = "A-" + dtleave.Rows[0]["LTypeCode"].ToString();
								dayStatus = "A-" + dtleave.Rows[0]["LTypeCode"].ToString();
								leaveStatus = dayStatus;
							}
							else
							{
								AbsentValue = 0;
								PresentValue = 0.5;
								ERR = "P/2-" + dtleave.Rows[0]["LTypeCode"].ToString();
								dayStatus = "P/2-" + dtleave.Rows[0]["LTypeCode"].ToString();
								leaveStatus = dayStatus;
							}
							try
							{
								Database.ExecuteTextDataTable(con, "Update Tran_attendance set LeaveValue=.5,leaveamount=.5,LeaveCode= '" + dtleave.Rows[0]["LTypeCode"].ToString().Replace("'", "''") + "' where RowID=" + dt.Rows[i]["RowId"].ToString());
							}
							catch (Exception)
							{
							}
						}
						// A quarter leave gives 0.25 leave plus 0.75 absent without a punch, or
						// 0.75 present with one. Three fourth gives the reverse split.
						if (dtleave.Rows[0]["Dur1"].ToString().Trim() == "Quarter")
						{
							if (in1 == "null")
							{
								LeaveValue = 0.25;
								AbsentValue = 0.75;
								PresentValue = 0;
								ERR = "A-" + dtleave.Rows[0]["LTypeCode"].ToString();
								dayStatus = "A-" + dtleave.Rows[0]["LTypeCode"].ToString();
								leaveStatus = dayStatus;
							}
							else
							{
								LeaveValue = 0.25;
								AbsentValue = 0;
								PresentValue = 0.75;
								ERR = "P-" + dtleave.Rows[0]["LTypeCode"].ToString();
								dayStatus = "P-" + dtleave.Rows[0]["LTypeCode"].ToString();
								leaveStatus = dayStatus;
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
							if (in1 == "null")
							{
								LeaveValue = 0.75;
								AbsentValue = 0.25;
								PresentValue = 0;
								ERR = "A-" + dtleave.Rows[0]["LTypeCode"].ToString();
								dayStatus = "A-" + dtleave.Rows[0]["LTypeCode"].ToString();
								leaveStatus = dayStatus;
							}
							else
							{
								LeaveValue = 0.75;
								AbsentValue = 0;
								PresentValue = 0.25;
								ERR = "P-" + dtleave.Rows[0]["LTypeCode"].ToString();
								dayStatus = "P-" + dtleave.Rows[0]["LTypeCode"].ToString();
								leaveStatus = dayStatus;
							}
							try
							{
								Database.ExecuteTextDataTable(con, "Update Tran_attendance set LeaveValue=" + LeaveValue.ToString() + ",leaveamount=" + LeaveValue.ToString() + ",LeaveCode= '" + dtleave.Rows[0]["LTypeCode"].ToString().Replace("'", "''") + "' where RowID=" + dt.Rows[i]["RowId"].ToString());
							}
							catch (Exception)
							{
							}
						}
						// Unpaid leave overrides every split, and the day counts as fully absent
						// under the leave code.
						if (dtleave.Rows[0]["Paid"].ToString() == "False")
						{
							AbsentValue = 1;
							PresentValue = 0;
							LeaveValue = 0;
							dayStatus = dtleave.Rows[0]["LTypeCode"].ToString();
							ERR = dtleave.Rows[0]["LTypeCode"].ToString();
						}
					}
					#endregion

					#region Week Off Rules
					if (shiftCode.Trim() == "OFF")
					{
						// A week off is earned only when the present values of the seven days
						// ending on this date reach MinPresentForWO. The sum uses stored rows, so
						// this date contributes its value from the previous run. With a minimum of
						// 4, a total of 5 keeps WO, while 3 marks the day absent unless leave
						// applies.
						decimal minPresentForWo = decimal.Parse(employeeSettings.Rows[empRow]["MinPresentForWO"].ToString().Trim());
						DateTime weekEnd = DateTime.Parse(officeDate.ToString("yyyy-MM-dd"));
						DateTime weekStart = weekEnd.AddDays(-6);
						DataTable dtWeek = Database.ExecuteTextDataTable(con, "Select isnull(sum(presentvalue),0)  as total from tran_Attendance where convert(char(10), dateoffice,112)   between  '" + weekStart.ToString("yyyyMMdd") + "' and  '" + weekEnd.ToString("yyyyMMdd") + "'  and Empid=" + employeeSettings.Rows[empRow]["Empid"].ToString());
						if (dtWeek.Rows.Count > 0)
						{
							// If the total cannot be read, it is set to 0 so the comparison below
							// still parses.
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
									dayStatus = "WO";
								}
								if (in1 != "null")
								{
									dayStatus = "POW";
								}
							}
							else if (leaveNotWo == 0)
							{
								ERR = "Due to Max Absent in this Week";
								AbsentValue = 1;
								PresentValue = 0;
								WoValue = 0;
								dayStatus = "A";
							}
						}
						// AWAasAAA makes a week off absent when the employee has no punch from the
						// start of the previous day through 23:59 of the next day, no holiday on
						// either neighbouring day and no approved leave on either. Each check runs
						// only while every earlier count was 0.
						if (employeeSettings.Rows[empRow]["AWAasAAA"].ToString() == "True")
						{
							if (shiftCode == "OFF")
							{
								DateTime dayBefore = DateTime.Parse(officeDate.ToString("yyyy-MM-dd"));
								dayBefore = dayBefore.AddDays(-1);
								DateTime dayAfter = DateTime.Parse(officeDate.ToString("yyyy-MM-dd"));
								dayAfter = dayAfter.AddDays(1);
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
										dtAround = Database.ExecuteTextDataTable(con, "select count(Paid) as  empid from   Mst_LeaveApplication ,Mst_LeaveType b Where    b.LeaveTypeId=Leaveid and  convert(char(10),Fromdate,112) <='" + dayBefore.ToString("yyyyMMdd") + "' and  convert(char(10),Todate,112) >='" + dayBefore.ToString("yyyyMMdd") + "' and ApprovedStatus='Approved' and   year(Fromdate)<=" + dayBefore.Year.ToString() + "  and  year(Todate)>=" + dayBefore.Year.ToString() + "  ANd Empid=" + employeeSettings.Rows[0]["empid"].ToString());
										if (dtAround.Rows[0]["empid"].ToString().Trim() == "0")
										{
											dtAround = Database.ExecuteTextDataTable(con, "select count(Paid) as  empid from   Mst_LeaveApplication ,Mst_LeaveType b Where    b.LeaveTypeId=Leaveid and  convert(char(10),Fromdate,112) <='" + dayAfter.ToString("yyyyMMdd") + "' and  convert(char(10),Todate,112) >='" + dayAfter.ToString("yyyyMMdd") + "' and ApprovedStatus='Approved' and   year(Fromdate)<=" + dayAfter.Year.ToString() + "  and  year(Todate)>=" + dayAfter.Year.ToString() + "  ANd Empid=" + employeeSettings.Rows[0]["empid"].ToString());
										}
									}
								}
								catch (Exception)
								{
								}
								// A non-zero count from whichever check ran last restores WO, or
								// POW when overtime was recorded.
								if (dtAround.Rows.Count > 0)
								{
									if (dtAround.Rows[0]["empid"].ToString().Trim() == "0")
									{
										ERR = "Due to Absent Before and after WO";
										AbsentValue = 1;
										PresentValue = 0;
										WoValue = 0;
										dayStatus = "A";
									}
									else
									{
										ERR = "";
										AbsentValue = 0;
										PresentValue = 0;
										WoValue = 1;
										dayStatus = "WO";
										if (OTduration > 0)
										{
											dayStatus = "POW";
										}
									}
								}
								else
								{
									ERR = "Due to Absent Before and after WO";
									AbsentValue = 1;
									PresentValue = 0;
									WoValue = 0;
									dayStatus = "A";
								}
							}
						}
					}

					// The leave flags are applied again because the week-off rules above can set
					// WoValue back to 1.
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

					// HLAasAAA applies the same absent-around rule to holidays, using punches
					// only. The procedure body created in the outer catch returns 'False' for this
					// column.
					if (employeeSettings.Rows[empRow]["HLAasAAA"].ToString() == "True")
					{
						if (isworkingholiday)
						{
							DateTime dayBefore = DateTime.Parse(officeDate.ToString("yyyy-MM-dd"));
							dayBefore = dayBefore.AddDays(-1);
							DateTime dayAfter = DateTime.Parse(officeDate.ToString("yyyy-MM-dd"));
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
									dayStatus = "A";
								}
								else
								{
									ERR = "";
									AbsentValue = 0;
									PresentValue = 0;
									dayStatus = "HLD";
									HolidayValue = 1;
									if (OTduration > 0)
									{
										dayStatus = "POH";
									}
								}
							}
							else
							{
								ERR = "Due to Absent Before and after Holiday";
								PresentValue = 0;
								AbsentValue = 1;
								HolidayValue = 0;
								dayStatus = "A";
							}
						}
					}

					// On regular days, overtime at or below IgnoreOTSetting is dropped. With
					// 00:30, 25 minutes become 0 and 40 minutes stay.
					if (WorkingDur > 0 && WoValue == 0 && HolidayValue == 0)
					{
						try
						{
							TimeSpan ignoreOt = TimeSpan.Parse(employeeSettings.Rows[0]["IgnoreOTSetting"].ToString());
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
					// A worked holiday counts all worked minutes as both overtime and overstay.
					if (dayStatus == "POH" && WorkingDur > 0)
					{
						OTduration = WorkingDur;
						OSduration = WorkingDur;
					}
					#endregion

					#region sms and notifcation

					// Notifications run only when process is 1. Every send path is wrapped in a
					// catch, so a failed message does not stop the day's update.
					if (process == 1)
					{
						byte[] bytes = null;
						string photoBase64 = "";
						string thumbnail = "";
						try
						{
							// The profile picture becomes a 25 by 25 thumbnail attached to admin
							// push messages. Any failure leaves it empty.
							if (!string.IsNullOrEmpty(employeeSettings.Rows[0]["profilePic"].ToString()))
							{
								bytes = (byte[])employeeSettings.Rows[0]["profilePic"];
								photoBase64 = Convert.ToBase64String(bytes, 0, bytes.Length);
								thumbnail = CommonFunctions.CreateThumbnail(photoBase64, 25, 25);
							}
							else
							{
								thumbnail = "";
							}
						}
						catch
						{ thumbnail = ""; }

						try
						{
							if (dtSms != null && dtSms.Rows.Count > 0)
							{
								// Active selects the channel: 1 sends SMS and Telegram messages,
								// and 3 sends push messages. The remaining accepted value passes
								// this gate but matches no send branch below.
								if (dtSms.Rows[0]["Active"].ToString().Trim() == "1" || dtSms.Rows[0]["Active"].ToString().Trim() == "2" || dtSms.Rows[0]["Active"].ToString().Trim() == "3")
								{
									string result2;
									try
									{
										if (in1 != "null")
										{
											// late arrival alert
											if (dt.Rows[i]["latesms1"].ToString() == "0" && dtSms.Rows[0]["LateStat"].ToString() == "1" && LateArrival > 0 && dt.Rows[i]["Sms3"].ToString() == "0")
											{
												// The SMS API text is a template. SID, UID and PWD
												// are replaced with the sender settings now; MSG and
												// MNO are replaced with the message and phone number
												// once the text is ready.
												string sendsmsapi = dtSms.Rows[0]["S_Api"].ToString().Trim();
												sendsmsapi = sendsmsapi.Replace("SID", dtSms.Rows[0]["SenderID"].ToString().Trim());
												sendsmsapi = sendsmsapi.Replace("UID", dtSms.Rows[0]["uname"].ToString().Trim());
												sendsmsapi = sendsmsapi.Replace("PWD", dtSms.Rows[0]["pwd"].ToString().Trim());
												// Latesms is the late-message template. Date# and
												// Time# are read from the quoted in1, past its
												// opening quote.
												string sendsmsstring = dtSms.Rows[0]["Latesms"].ToString().Trim();
												string attdate;

												try
												{
													if (dtSms.Rows[0]["chtemp"].ToString().Trim() == "1")
													{
														// inTemperature is reset to empty for each day and never
														// filled, so with chtemp 1 the name is not filled in
														// here.
														if (inTemperature.Length > 1)
														{
															sendsmsstring = sendsmsstring.Replace("Name#", " " + employeeSettings.Rows[empRow]["Empname"].ToString()); sendsmsstring = sendsmsstring.Replace("BodyTemp#", inTemperature == null ? "" : inTemperature);
														}
													}
													else
													{ sendsmsstring = sendsmsstring.Replace("Name#", " " + employeeSettings.Rows[empRow]["Empname"].ToString()); }
												}
												catch (Exception)
												{
													sendsmsstring = sendsmsstring.Replace("Name#", " " + employeeSettings.Rows[empRow]["Empname"].ToString());
												}
												sendsmsstring = sendsmsstring.Replace("Date#", " " + in1.Substring(1, 10));
												sendsmsstring = sendsmsstring.Replace("Time#", " " + in1.Substring(12, 5));
												sendsmsapi = sendsmsapi.Replace("MSG", sendsmsstring);
												sendsmsapi = sendsmsapi.Replace("MNO", employeeSettings.Rows[empRow]["PhoneNo"].ToString());
												attdate = "";
												if (dtSms.Rows[0]["Active"].ToString().Trim() == "1")
												{
													// An SMS goes out only to a phone number longer than
													// nine characters. latesms1 is also marked in dt,
													// which blocks the in-punch SMS later in this pass.
													if (employeeSettings.Rows[0]["PhoneNo"].ToString().Length > 9)
													{
														SendSms.Late_Sms(sendsmsapi, "", dt.Rows[i]["RowId"].ToString(), con, sendsmsstring);
														dt.Rows[i]["latesms1"] = "1";
														smsLate = 1;
													}

													try
													{
														// Telegram admins are users whose comma-separated
														// Branch_per, split with SplitString, contains the
														// employee's BranchId. The query keeps only users
														// with a TeleGramapi longer than 10 characters and a
														// chat id longer than 2.
														DataTable telegramAPi = Database.ExecuteTextDataTable(con, "select distinct  User_login_id TeleGramapi,chatid  from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + employeeSettings.Rows[0]["BranchId"].ToString() + " and len(TeleGramapi)>10 and len(chatid)>2");
														if (telegramAPi.Rows.Count > 0)
														{
															for (int telApi = 0; telApi <= telegramAPi.Rows.Count - 1; telApi++)
															{
																SendSms.TelegramSendMessagetoAdmin(dt.Rows[i]["RowId"].ToString(), con, telegramAPi.Rows[telApi]["TeleGramapi"].ToString(), telegramAPi.Rows[telApi]["chatid"].ToString(), sendsmsstring, attdate, employeeSettings.Rows[0]["empname"].ToString());
															}
														}
													}
													catch (Exception)
													{ }
													try
													{
														if (employeeSettings.Rows[0]["TeleGramapi"].ToString().Length > 9)
														{
															SendSms.TelegramSendMessageLate(dt.Rows[i]["RowId"].ToString(), con, employeeSettings.Rows[0]["TeleGramapi"].ToString(), employeeSettings.Rows[0]["chatid"].ToString(), sendsmsstring, attdate, employeeSettings.Rows[0]["empname"].ToString());
														}
													}
													catch (Exception)
													{
													}
												}
												else if (dtSms.Rows[0]["Active"].ToString().Trim() == "3")
												{
													sendsmsstring = sendsmsstring.Replace("Name#", " " + employeeSettings.Rows[0]["Empname"].ToString());
													sendsmsstring = sendsmsstring.Replace("Date#", " " + in1.Substring(1, 10));
													sendsmsstring = sendsmsstring.Replace("Time#", " " + in1.Substring(12, 5));
													// For the employee's own device, push type 1 also
													// marks latesms1 in Tran_Attendance, while type 2
													// only sends.
													if (employeeSettings.Rows[0]["adminnotification"].ToString() == "1")
													{
														if (employeeSettings.Rows[0]["type"].ToString() == "1")
														{
															CommonFunctions gc = new CommonFunctions();
															gc.SendNotificationFromFirebaseCloud(sendsmsstring, employeeSettings.Rows[0]["DeviceToken"].ToString(), "notification", 0, "");
															Database.ExecuteText(con, "update Tran_Attendance Set latesms1=1 WHere RowId=" + dt.Rows[i]["RowId"].ToString());
															smsLate = 1;
														}
														if (employeeSettings.Rows[0]["type"].ToString() == "2")
														{
															CommonFunctions gc = new CommonFunctions();
															gc.SendNotificationFromFirebaseCloud(sendsmsstring, employeeSettings.Rows[0]["DeviceToken"].ToString(), "notification", 0, "");
														}
													}
													// Every admin of the branch who has a device token
													// and adminnotification 1 gets the message with the
													// thumbnail.
													DataTable adminUsers = Database.ExecuteTextDataTable(con, "select  item,DeviceToken,type,adminnotification from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + employeeSettings.Rows[0]["BranchId"].ToString() + "  and len(DeviceToken)>10");
													if (adminUsers.Rows.Count > 0)
													{
														for (int i5d = 0; i5d <= adminUsers.Rows.Count - 1; i5d++)
														{
															if (adminUsers.Rows[i5d]["adminnotification"].ToString() == "1")
															{
																if (adminUsers.Rows[i5d]["type"].ToString() == "1")
																{
																	CommonFunctions gc = new CommonFunctions();
																	gc.SendNotificationFromFirebaseCloud(sendsmsstring, adminUsers.Rows[i5d]["DeviceToken"].ToString(), "Biometric Attendance", 1, thumbnail);
																	Database.ExecuteText(con, "update Tran_Attendance Set latesms1=1 WHere RowId=" + dt.Rows[i]["RowId"].ToString());
																	smsLate = 1;
																}
																if (adminUsers.Rows[i5d]["type"].ToString() == "2")
																{
																	CommonFunctions gc = new CommonFunctions();
																	gc.SendNotificationFromFirebaseCloud(sendsmsstring, adminUsers.Rows[i5d]["DeviceToken"].ToString(), "Biometric Attendance", 1, thumbnail);
																}
															}
														}
													}
												}
											}

											// in punch alert
											if (dt.Rows[i]["Sms1"].ToString() == "" || (dt.Rows[i]["Sms1"].ToString() == "0" && dtSms.Rows[0]["inStat"].ToString() == "1" && dt.Rows[i]["Sms3"].ToString() == "0"))
											{
												// N_O is an empty extra text passed to the Telegram
												// calls.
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
														if (inTemperature.Length > 1)
														{
															sendsmsstring = sendsmsstring.Replace("Name#", " " + employeeSettings.Rows[0]["Empname"].ToString()); sendsmsstring = sendsmsstring.Replace("BodyTemp#", inTemperature == null ? "" : inTemperature);
														}
													}
													else
													{ sendsmsstring = sendsmsstring.Replace("Name#", " " + employeeSettings.Rows[0]["Empname"].ToString()); }
												}
												catch (Exception)
												{
													sendsmsstring = sendsmsstring.Replace("Name#", " " + employeeSettings.Rows[0]["Empname"].ToString());
												}
												sendsmsstring = sendsmsstring.Replace("Date#", " " + in1.Substring(1, 10));
												sendsmsstring = sendsmsstring.Replace("Time#", " " + in1.Substring(12, 5));
												sendsmsapi = sendsmsapi.Replace("MSG", sendsmsstring);
												sendsmsapi = sendsmsapi.Replace("MNO", employeeSettings.Rows[0]["PhoneNo"].ToString());
												if (dtSms.Rows[0]["Active"].ToString().Trim() == "1")
												{
													try
													{
														DataTable telegramAPi = Database.ExecuteTextDataTable(con, "select distinct  User_login_id ,TeleGramapi,chatid  from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + employeeSettings.Rows[0]["BranchId"].ToString() + " and len(TeleGramapi)>10 and len(chatid)>2");
														if (telegramAPi.Rows.Count > 0)
														{
															for (int telApi = 0; telApi <= telegramAPi.Rows.Count - 1; telApi++)
															{
																SendSms.TelegramSendMessagetoAdmin(dt.Rows[i]["RowId"].ToString(), con, telegramAPi.Rows[telApi]["TeleGramapi"].ToString(), telegramAPi.Rows[telApi]["chatid"].ToString(), sendsmsstring, N_O, employeeSettings.Rows[0]["empname"].ToString());
															}
														}
													}
													catch (Exception)
													{ }

													try
													{
														if (employeeSettings.Rows[empRow]["TeleGramapi"].ToString().Length > 9)
														{
															SendSms.TelegramSendMessageinSms(dt.Rows[i]["RowId"].ToString(), con, employeeSettings.Rows[0]["TeleGramapi"].ToString(), employeeSettings.Rows[0]["chatid"].ToString(), sendsmsstring, N_O, employeeSettings.Rows[0]["empname"].ToString());
														}
													}
													catch (Exception)
													{ }

													if (employeeSettings.Rows[empRow]["PhoneNo"].ToString().Length > 9)
													{
														// The in-punch SMS is skipped when latesms1 is set,
														// so a day that already got a late SMS gets no
														// separate in SMS.
														if (dt.Rows[i]["latesms1"].ToString() == "0")
														{
															SendSms.Present_inSms(sendsmsapi, "", dt.Rows[i]["RowId"].ToString(), con, sendsmsstring);
															smsIn = 1;
														}
													}
												}
												else if (dtSms.Rows[0]["Active"].ToString().Trim() == "3")
												{
													sendsmsstring = sendsmsstring.Replace("Name#", " " + employeeSettings.Rows[0]["Empname"].ToString());
													sendsmsstring = sendsmsstring.Replace("Date#", " " + in1.Substring(1, 10));
													sendsmsstring = sendsmsstring.Replace("Time#", " " + in1.Substring(12, 5));
													if (employeeSettings.Rows[0]["adminnotification"].ToString() == "1")
													{
														if (employeeSettings.Rows[0]["type"].ToString() == "1")
														{
															CommonFunctions gc = new CommonFunctions();
															gc.SendNotificationFromFirebaseCloud(sendsmsstring, employeeSettings.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 0, "");
															Database.ExecuteText(con, "update Tran_Attendance Set Sms1=1 WHere RowId=" + dt.Rows[i]["RowId"].ToString());
															smsIn = 1;
														}
														if (employeeSettings.Rows[0]["type"].ToString() == "2")
														{
															CommonFunctions gc = new CommonFunctions();
															gc.SendNotificationFromFirebaseCloud(sendsmsstring, employeeSettings.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 0, "");
															Database.ExecuteText(con, "update Tran_Attendance Set Sms1=1 WHere RowId=" + dt.Rows[i]["RowId"].ToString());
															smsIn = 1;
														}
													}
													// Unlike the late alert, the in-punch push reads
													// only the first admin row returned for the branch.
													DataTable adminUsers = Database.ExecuteTextDataTable(con, "select  item,DeviceToken,type,adminnotification from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + employeeSettings.Rows[0]["BranchId"].ToString());
													if (adminUsers.Rows.Count > 0 && adminUsers.Rows[0]["adminnotification"].ToString() == "1")
													{
														if (adminUsers.Rows[0]["type"].ToString() == "1")
														{
															CommonFunctions gc = new CommonFunctions();
															gc.SendNotificationFromFirebaseCloud(sendsmsstring, adminUsers.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 1, thumbnail);
															Database.ExecuteText(con, "update Tran_Attendance Set Sms1=1 WHere RowId=" + dt.Rows[i]["RowId"].ToString());
															smsIn = 1;
														}
														if (adminUsers.Rows[0]["type"].ToString() == "2")
														{
															CommonFunctions gc = new CommonFunctions();
															gc.SendNotificationFromFirebaseCloud(sendsmsstring, adminUsers.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 1, thumbnail);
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
										if (out2 != "null")
										{
											string sendsmsapi = "";
											string sendsmsstring = "";
											if (dt.Rows[i]["Sms2"].ToString() == "" || (dt.Rows[i]["Sms2"].ToString() == "0" && dtSms.Rows[0]["OutStat"].ToString() == "1" && dt.Rows[i]["Sms3"].ToString() == "0"))
											{
												// With andriodstate 1, the text depends on the day's
												// total punch count: an even count sends OutSms and
												// an odd count sends InSms, so 3 punches produce an
												// in message.
												if (dtSms.Rows[0]["andriodstate"].ToString() == "1")
												{
													DataTable dt_lastpunch = Database.ExecuteTextDataTable(con, "Select Tran_MachineRawPunchid, cardno from  Tran_MachineRawPunch Where cardno='" + cardNo + "' and convert(char(10),punchdatetime,112)=" +
											" '" + officeDate.ToString("yyyyMMdd") + "' Order by  punchdatetime Desc ");
													if (dt_lastpunch.Rows.Count > 0)
													{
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
																	sendsmsstring = sendsmsstring.Replace("Name#", " " + employeeSettings.Rows[0]["Empname"].ToString()); sendsmsstring = sendsmsstring.Replace("BodyTemp#", inTemperature == null ? "" : inTemperature);
																}
																else
																{ sendsmsstring = sendsmsstring.Replace("Name#", " " + employeeSettings.Rows[0]["Empname"].ToString()); }
															}
															catch (Exception)
															{
																sendsmsstring = sendsmsstring.Replace("Name#", " " + employeeSettings.Rows[0]["Empname"].ToString());
															}
															sendsmsstring = sendsmsstring.Replace("Date#", " " + out2.Substring(1, 10));
															sendsmsstring = sendsmsstring.Replace("Time#", " " + out2.Substring(12, 5));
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
																	sendsmsstring = sendsmsstring.Replace("Name#", " " + employeeSettings.Rows[0]["Empname"].ToString()); sendsmsstring = sendsmsstring.Replace("BodyTemp#", outTemperature == null ? "" : outTemperature);
																}
																else
																{ sendsmsstring = sendsmsstring.Replace("Name#", " " + employeeSettings.Rows[0]["Empname"].ToString()); }
															}
															catch (Exception)
															{
																sendsmsstring = sendsmsstring.Replace("Name#", " " + employeeSettings.Rows[0]["Empname"].ToString());
															}

															sendsmsstring = sendsmsstring.Replace("Date#", " " + out2.Substring(1, 10));
															sendsmsstring = sendsmsstring.Replace("Time#", " " + out2.Substring(12, 5));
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
															sendsmsstring = sendsmsstring.Replace("Name#", " " + employeeSettings.Rows[0]["Empname"].ToString()); sendsmsstring = sendsmsstring.Replace("BodyTemp#", outTemperature == null ? "" : outTemperature);
														}
														else
														{ sendsmsstring = sendsmsstring.Replace("Name#", " " + employeeSettings.Rows[0]["Empname"].ToString()); }
													}
													catch (Exception)
													{
														sendsmsstring = sendsmsstring.Replace("Name#", " " + employeeSettings.Rows[empRow]["Empname"].ToString());
													}
													sendsmsstring = sendsmsstring.Replace("Date#", " " + out2.Substring(1, 10));
													sendsmsstring = sendsmsstring.Replace("Time#", " " + out2.Substring(12, 5));
												}
												// MSG and MNO are filled last, after the message
												// text is final.
												sendsmsapi = sendsmsapi.Replace("MSG", sendsmsstring);
												sendsmsapi = sendsmsapi.Replace("MNO", employeeSettings.Rows[empRow]["PhoneNo"].ToString());
												if (dtSms.Rows[0]["Active"].ToString().Trim() == "1")
												{
													try
													{
														DataTable telegramAPi = Database.ExecuteTextDataTable(con, "select distinct  User_login_id ,TeleGramapi,chatid  from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + employeeSettings.Rows[0]["BranchId"].ToString() + " and len(TeleGramapi)>10 and len(chatid)>2");
														if (telegramAPi.Rows.Count > 0)
														{
															for (int telApi = 0; telApi <= telegramAPi.Rows.Count - 1; telApi++)
															{
																SendSms.TelegramSendMessagetoAdmin(dt.Rows[i]["RowId"].ToString(), con, telegramAPi.Rows[telApi]["TeleGramapi"].ToString(), telegramAPi.Rows[telApi]["chatid"].ToString(), sendsmsstring, result2, employeeSettings.Rows[empRow]["empname"].ToString());
															}
														}
													}
													catch (Exception)
													{ }

													try
													{
														if (employeeSettings.Rows[empRow]["TeleGramapi"].ToString().Length > 9)
														{
															SendSms.TelegramSendMessageOutSms(dt.Rows[i]["RowId"].ToString(), con, employeeSettings.Rows[empRow]["TeleGramapi"].ToString(), employeeSettings.Rows[empRow]["chatid"].ToString(), sendsmsstring, result2, employeeSettings.Rows[empRow]["empname"].ToString());
														}
													}
													catch (Exception)
													{ }
												}
												if (dtSms.Rows[0]["Active"].ToString().Trim() == "1")
												{
													if (employeeSettings.Rows[empRow]["PhoneNo"].ToString().Length > 9)
													{
														SendSms.Present_OutSms(sendsmsapi, "", dt.Rows[i]["RowId"].ToString(), con, sendsmsstring);
														smsOut = 1;
													}
												}
												else if (dtSms.Rows[0]["Active"].ToString().Trim() == "3")
												{
													// For push, smsOut is set before sending, so the
													// flag is stored even when no device receives the
													// message.
													smsOut = 1;
													sendsmsstring = sendsmsstring.Replace("Name#", " " + employeeSettings.Rows[empRow]["Empname"].ToString());
													sendsmsstring = sendsmsstring.Replace("Date#", " " + out2.Substring(1, 10));
													sendsmsstring = sendsmsstring.Replace("Time#", " " + out2.Substring(12, 5));
													if (employeeSettings.Rows[empRow]["adminnotification"].ToString() == "1")
													{
														if (employeeSettings.Rows[empRow]["type"].ToString() == "1")
														{
															CommonFunctions gc = new CommonFunctions();
															gc.SendNotificationFromFirebaseCloud(sendsmsstring, employeeSettings.Rows[empRow]["DeviceToken"].ToString(), "Biometric Attendance", 0, "");
														}
														if (employeeSettings.Rows[empRow]["type"].ToString() == "2")
														{
															CommonFunctions gc = new CommonFunctions();
															gc.SendNotificationFromFirebaseCloud(sendsmsstring, employeeSettings.Rows[empRow]["DeviceToken"].ToString(), "Biometric Attendance", 0, "");
														}
													}
													DataTable adminUsers = Database.ExecuteTextDataTable(con, "select  item,DeviceToken,type,adminnotification from mst_user cross apply [dbo].[SplitString](Branch_per,',') where item=" + employeeSettings.Rows[0]["BranchId"].ToString());
													if (adminUsers.Rows.Count > 0 && adminUsers.Rows[0]["adminnotification"].ToString() == "1")
													{
														if (adminUsers.Rows[0]["type"].ToString() == "1")
														{
															CommonFunctions gc = new CommonFunctions();
															gc.SendNotificationFromFirebaseCloud(sendsmsstring, adminUsers.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 1, thumbnail);
														}
														if (adminUsers.Rows[0]["type"].ToString() == "2")
														{
															CommonFunctions gc = new CommonFunctions();
															gc.SendNotificationFromFirebaseCloud(sendsmsstring, adminUsers.Rows[0]["DeviceToken"].ToString(), "Biometric Attendance", 1, thumbnail);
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

					// A holiday without adjustment removes the week-off value, so the day counts
					// only as a holiday.
					if (isAdjustment == 0 && HolidayValue > 0 && WoValue == 1)
					{
						WoValue = 0;
					}

					#region Get Late/Early Values

					// wm and wm1 record the present value left after the late and early
					// deductions, so the two can be combined below.
					Double wm = 0;
					Double wm1 = 0;
					try
					{
						Double ddg1 = 0, ddg2 = 0;
						int chkativelate = 0;
						try
						{
							chkativelate = int.Parse(employeeSettings.Rows[0]["chkativelate"].ToString());
						}
						catch (Exception)
						{
							chkativelate = 0;
						}

						int chkActiveEralygoing = 0;
						try
						{
							chkActiveEralygoing = int.Parse(employeeSettings.Rows[0]["chkActiveEralygoing"].ToString());
						}
						catch (Exception)
						{
							chkActiveEralygoing = 0;
						}

						int lateCounts = 0;
						// ddg1 and ddg2 gate the deductions. Each is 1 for a late or early mark on
						// a working day, or on an OFF day with the matching flag; otherwise it
						// equals PresentValue. A fully present day therefore qualifies, while a
						// half day at 0.5 does not.
						if (LateArrival > 0 && shiftCode != "OFF")
						{
							lateCounts = 1;
							ddg1 = 1;
						}
						else if (chkativelate == 1 && shiftCode == "OFF")
						{
							lateCounts = 1;
							ddg1 = 1;
						}
						else
						{
							lateCounts = 0;
							ddg1 = PresentValue;
						}

						if (EarlyDeparture > 0 && shiftCode != "OFF")
						{
							ddg2 = 1;
						}
						else if (chkActiveEralygoing == 1 && shiftCode == "OFF")
						{
							ddg2 = 1;
						}
						else
						{
							ddg2 = PresentValue;
						}

						// The four late tiers are checked in order, and each later tier that
						// applies overwrites the earlier result, so the highest tier passed wins.
						if (LateArrival > 0 && employeeSettings.Rows.Count > 0 && lateCounts == 1)
						{
							try
							{
								Int64 Lateresult1 = 0;
								Int64 Lateresult2 = 0;
								Int64 Lateresult3 = 0;
								Int64 Lateresult4 = 0;
								// Tier thresholds are parsed as TimeSpan text, so 00:15 gives 15
								// minutes.
								TimeSpan lateTier1 = TimeSpan.Parse(employeeSettings.Rows[0]["txtLate1"].ToString());
								TimeSpan lateTier2 = TimeSpan.Parse(employeeSettings.Rows[0]["txtLate2"].ToString());
								TimeSpan lateTier3 = TimeSpan.Parse(employeeSettings.Rows[0]["txtLate3"].ToString());
								TimeSpan lateTier4 = TimeSpan.Parse(employeeSettings.Rows[0]["txtLate4"].ToString());
								Lateresult1 = lateTier1.Hours * 60 + lateTier1.Minutes;
								Lateresult2 = lateTier2.Hours * 60 + lateTier2.Minutes;
								Lateresult3 = lateTier3.Hours * 60 + lateTier3.Minutes;
								Lateresult4 = lateTier4.Hours * 60 + lateTier4.Minutes;
								if (LateArrival > Lateresult1 && ddg1 == 1 && Int32.Parse(employeeSettings.Rows[0]["cboLateded1"].ToString().Trim()) > 0 && !isworkingholiday)
								{
									int keptPercent;
									keptPercent = 100;
									keptPercent = keptPercent - Int32.Parse(employeeSettings.Rows[0]["cboLateded1"].ToString().Trim());
									// The kept share is built as text. A deduction of 25 leaves
									// 75, read as .75, which gives 0.75 present and P-LT. A
									// deduction of 50 gives 0.5 and P/2-LT, and 100 gives .0, so 0
									// and A-LT.
									PresentValue = Double.Parse("." + keptPercent.ToString());
									AbsentValue = 1 - PresentValue;
									dayStatus = "P/LT";
									if (PresentValue > 0.5)
									{
										dayStatus = "P-LT";
									}
									else if (PresentValue <= 0.5 && PresentValue > 0)
									{
										dayStatus = "P/2-LT";
									}
									else
									{
										dayStatus = "A-LT";
									}
									ERR = "Due to late Arrival";
								}
								if (LateArrival > Lateresult2 && ddg1 == 1 && Int32.Parse(employeeSettings.Rows[0]["cboLateded2"].ToString().Trim()) > 0 && !isworkingholiday)
								{
									int keptPercent;
									keptPercent = 100;
									keptPercent = keptPercent - Int32.Parse(employeeSettings.Rows[0]["cboLateded2"].ToString().Trim());
									PresentValue = Double.Parse("." + keptPercent.ToString());
									AbsentValue = 1 - PresentValue;
									dayStatus = "P/LT";
									if (PresentValue > 0.5)
									{
										dayStatus = "P-LT";
									}
									else if (PresentValue <= 0.5 && PresentValue > 0)
									{
										dayStatus = "P/2-LT";
									}
									else
									{
										dayStatus = "A-LT";
									}
									ERR = "Due to late Arrival";
								}
								if (LateArrival > Lateresult3 && ddg1 == 1 && Int32.Parse(employeeSettings.Rows[0]["cboLateded3"].ToString().Trim()) > 0 && !isworkingholiday)
								{
									int keptPercent;
									keptPercent = 100;
									keptPercent = keptPercent - Int32.Parse(employeeSettings.Rows[0]["cboLateded3"].ToString().Trim());
									PresentValue = Double.Parse("." + keptPercent.ToString());
									AbsentValue = 1 - PresentValue;
									dayStatus = "P/LT";
									if (PresentValue > 0.5)
									{
										dayStatus = "P-LT";
									}
									else if (PresentValue <= 0.5 && PresentValue > 0)
									{
										dayStatus = "P/2-LT";
									}
									else
									{
										dayStatus = "A-LT";
									}
									ERR = "Due to late Arrival";
								}
								// Tier 4 also skips OFF days, which the other tiers do not check.
								if (LateArrival > Lateresult4 && ddg1 == 1 && Int32.Parse(employeeSettings.Rows[0]["cboLateded4"].ToString().Trim()) > 0 && shiftCode != "OFF" && !isworkingholiday)
								{
									int keptPercent;
									keptPercent = 100;
									keptPercent = keptPercent - Int32.Parse(employeeSettings.Rows[0]["cboLateded4"].ToString().Trim());
									PresentValue = Double.Parse("." + keptPercent.ToString());
									AbsentValue = 1 - PresentValue;
									dayStatus = "P/LT";
									if (PresentValue > 0.5)
									{
										dayStatus = "P-LT";
									}
									else if (PresentValue <= 0.5 && PresentValue > 0)
									{
										dayStatus = "P/2-LT";
									}
									else
									{
										dayStatus = "A-LT";
									}
									ERR = "Due to late Arrival";
								}
							}
							catch (Exception)
							{
							}
							// wm takes PresentValue even when no tier applied.
							wm = PresentValue;
						}
						if (EarlyDeparture > 0 && employeeSettings.Rows.Count > 0 && ddg2 == 1)
						{
							try
							{
								Int64 Earlyresult1 = 0;
								Int64 Earlyresult2 = 0;
								Int64 Earlyresult3 = 0;
								Int64 Earlyresult4 = 0;
								TimeSpan earlyTier1 = TimeSpan.Parse(employeeSettings.Rows[0]["txtEalry1"].ToString());
								TimeSpan earlyTier2 = TimeSpan.Parse(employeeSettings.Rows[0]["txtEalry2"].ToString());
								TimeSpan earlyTier3 = TimeSpan.Parse(employeeSettings.Rows[0]["txtEalry3"].ToString());
								TimeSpan earlyTier4 = TimeSpan.Parse(employeeSettings.Rows[0]["txtEalry4"].ToString());
								Earlyresult1 = earlyTier1.Hours * 60 + earlyTier1.Minutes;
								Earlyresult2 = earlyTier2.Hours * 60 + earlyTier2.Minutes;
								Earlyresult3 = earlyTier3.Hours * 60 + earlyTier3.Minutes;
								Earlyresult4 = earlyTier4.Hours * 60 + earlyTier4.Minutes;
								if (EarlyDeparture > Earlyresult1 && ddg2 == 1 && Int32.Parse(employeeSettings.Rows[0]["cboEarlyded1"].ToString().Trim()) > 0 && !isworkingholiday)
								{
									int keptPercent;
									keptPercent = 100;
									keptPercent = keptPercent - Int32.Parse(employeeSettings.Rows[0]["cboEarlyded1"].ToString().Trim());
									PresentValue = Double.Parse("." + keptPercent.ToString());
									AbsentValue = 1 - PresentValue;
									dayStatus = "P/EG";
									wm1 = PresentValue;
									if (PresentValue > 0.5)
									{
										dayStatus = "P-EG";
									}
									else if (PresentValue <= 0.5 && PresentValue > 0)
									{
										dayStatus = "P/2-EG";
									}
									else
									{
										dayStatus = "A-EG";
									}
									ERR = "Due to Early Going";
								}
								if (EarlyDeparture > Earlyresult2 && ddg2 == 1 && Int32.Parse(employeeSettings.Rows[0]["cboEarlyded2"].ToString().Trim()) > 0 && !isworkingholiday)
								{
									int keptPercent;
									keptPercent = 100;
									keptPercent = keptPercent - Int32.Parse(employeeSettings.Rows[0]["cboEarlyded2"].ToString().Trim());
									PresentValue = Double.Parse("." + keptPercent.ToString());
									AbsentValue = 1 - PresentValue;
									dayStatus = "P/EG";
									wm1 = PresentValue;
									if (PresentValue > 0.5)
									{
										dayStatus = "P-EG";
									}
									else if (PresentValue <= 0.5 && PresentValue > 0)
									{
										dayStatus = "P/2-EG";
									}
									else
									{
										dayStatus = "A-EG";
									}
									ERR = "Due to Early Going";
								}
								if (EarlyDeparture > Earlyresult3 && ddg2 == 1 && Int32.Parse(employeeSettings.Rows[0]["cboEarlyded3"].ToString().Trim()) > 0 && !isworkingholiday)
								{
									int keptPercent;
									keptPercent = 100;
									keptPercent = keptPercent - Int32.Parse(employeeSettings.Rows[0]["cboEarlyded3"].ToString().Trim());
									PresentValue = Double.Parse("." + keptPercent.ToString());
									AbsentValue = 1 - PresentValue;
									dayStatus = "P/EG";
									wm1 = PresentValue;
									if (PresentValue > 0.5)
									{
										dayStatus = "P-EG";
									}
									else if (PresentValue <= 0.5 && PresentValue > 0)
									{
										dayStatus = "P/2-EG";
									}
									else
									{
										dayStatus = "A-EG";
									}
									ERR = "Due to Early Going";
								}
								if (EarlyDeparture > Earlyresult4 && ddg2 == 1 && Int32.Parse(employeeSettings.Rows[0]["cboEarlyded4"].ToString().Trim()) > 0 && !isworkingholiday)
								{
									int keptPercent;
									keptPercent = 100;
									keptPercent = keptPercent - Int32.Parse(employeeSettings.Rows[0]["cboEarlyded4"].ToString().Trim());
									PresentValue = Double.Parse("." + keptPercent.ToString());
									AbsentValue = 1 - PresentValue;
									dayStatus = "P/EG";
									wm1 = PresentValue;
									if (PresentValue > 0.5)
									{
										dayStatus = "P-EG";
									}
									else if (PresentValue <= 0.5 && PresentValue > 0)
									{
										dayStatus = "P/2-EG";
									}
									else
									{
										dayStatus = "A-EG";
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
						// When both deductions applied, the lost shares add up. With 0.75 left
						// after late and 0.5 after early, 0.75 - (1 - 0.5) = 0.25 present. A
						// result at or below 0 makes the day fully absent.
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

					// A week-off day carries no present value.
					if (PresentValue > 0 && WoValue > 0)
					{
						PresentValue = 0;
					}

					// Any punch remark is appended to ERR after a colon, or becomes ERR on its own
					// when ERR is empty.
					if (ERR.Length > 0)
					{
						ERR = ERR + ":" + remark;
					}
					else
					{
						ERR = remark;
					}
					remark = "";

					double ot1 = 0;
					double ot2 = 0;
					double ot3 = 0;

					// Overtime is then weighted. On regular days it counts 1.5 times, so 60
					// minutes give 90. Week off and holiday move all worked minutes into overtime
					// at 3 times and write 0 hours worked, so 300 minutes on a week off give 900.
					if (HolidayValue == 0 && WoValue == 0 && OTduration > 0)
					{
						ot1 = (int)OTduration;
						ot1 = (ot1) * 1.5;
					}
					if (WoValue == 1)
					{
						OTduration = WorkingDur;
						WorkingDur = 0;
						if (OTduration > 0)
						{
							ot2 = (int)OTduration;
							ot2 = (ot2) * 3;
						}
					}
					if (HolidayValue == 1)
					{
						OTduration = WorkingDur;
						WorkingDur = 0;
						if (OTduration > 0)
						{
							ot3 = (int)OTduration;
							ot3 = (ot3) * 3;
						}
					}

					// bool.Parse needs RoundClock to read True or False. When it is set, hours
					// worked exclude the overtime minutes.
					if (bool.Parse(employeeSettings.Rows[0]["RoundClock"].ToString()) && OTduration > 0 && WorkingDur > 0)
					{
						WorkingDur = WorkingDur - OTduration;
					}

					if (ERR.Trim() == ":")
					{
						ERR = "";
					}

					// A partial-leave status replaces both the status and the remark, and always
					// gains -LT. A LateArrival above 1 is cleared.
					if (leaveStatus.Length > 1)
					{
						ERR = leaveStatus;
						dayStatus = leaveStatus;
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

					// Late days get -LT on the remark when it is empty, and on a plain P status.
					if (ERR.Trim() == "" && LateArrival > 0)
					{
						ERR = dayStatus + "-LT";
					}
					if (dayStatus.Trim() == "P" && LateArrival > 0)
					{
						dayStatus = dayStatus + "-LT";
					}

					// An sqlOut2 shorter than 8 characters is the null text, so an in without an
					// out adds Miss Punch.
					if (sqlOut2.Length < 8 && sqlIn1.Length > 8)
					{
						ERR = ERR + " Miss Punch";
					}

					if (sqlOut2.Length > 8 && sqlIn1.Length > 8 && EarlyDeparture > 0)
					{
						ERR = ERR + "-EG";
					}

					// allpunchs is capped at 3999 characters.
					if (punchForAttend.Length > 4000)
					{
						punchForAttend = punchForAttend.Substring(0, 3999);
					}
					// leaveStatus is not in the reset list at the top of the loop, so it is
					// cleared here before the next day.
					leaveStatus = "";
					// The final out is stored back into dt, so the next row's auto-shift cutoff
					// starts after it.
					if (sqlOut2.Length > 10)
					{
						try
						{
							dt.Rows[i]["Out2"] = DateTime.Parse(sqlOut2.Replace("'", ""));
						}
						catch (Exception)
						{ }
					}
					// One UPDATE writes the whole day. Values holding the null text go in unquoted
					// as NULL, and status, shift code and remark have their quotes doubled.
					string updateSql = "   Update Tran_Attendance Set Ot1=" + ot1.ToString() + ",Ot2=" + ot2.ToString() + ",Ot3=" +
							ot3.ToString() + ", in_temp ='" + inTemperature + "',out_temp ='" + outTemperature + "', ShiftStartTime=" +
							ShiftStartTime + ", ShiftEndTime=" + ShiftEndTime + ",LunchStartTime=" + LunchStartTime + ", " +
							"LunchEndTime=" + LunchEndTime + ", HoursWorked=" + WorkingDur.ToString() + ",ExcLunchHours=" + ExcLunchHr.ToString() + ",OtDuration=" + OTduration.ToString() + ", OsDuration=" + OSduration.ToString() + ",OtAmount=" + OtAmount.ToString() + ", EarlyArrival=" + EarlyArrival.ToString() + ",EarlyDeparture=" + EarlyDeparture.ToString() + ",LateArrival=" + LateArrival.ToString() + ", LunchEarlyDeparture=" + LunchEarlyDeparture.ToString() + ", LunchLateArrival=" + LunchLateArrival.ToString() + ",TotalLossHrs=" + TotalLoss.ToString() + ",Status='" + dayStatus.Replace("'", "''") + "',ShiftAttended='" + shiftCode.Replace("'", "''") + "',In1=" + sqlIn1 + ",In2=" + In2 + ",out1=" + Out1 + ",Out2=" + sqlOut2 + ",In1Mannual='" + In1Mannual + "',In2Mannual='" + In2Mannual + "',Out1Mannual='" + Out1Mannual + "',Out2Mannual='" + Out2Mannual + "', leaveamount=" + LeaveValue.ToString() + ", LeaveValue=" + LeaveValue.ToString() + ",PresentValue=" + PresentValue.ToString() + ",AbsentValue=" + AbsentValue.ToString() + ",Holiday_Value=" + HolidayValue.ToString() + ",Wo_Value=" + WoValue.ToString() + ", Sms1=" + smsIn.ToString() + ",Sms2=" + smsOut.ToString() + ",latesms1=" + smsLate.ToString() + ", Sms3=" + sms3.ToString() + ", OutWorkDuration =" + outworkdur.ToString() + ",Remark='" + ERR.Replace("'", "''") + "', allpunchs='" + punchForAttend + "' " +
							"where RowId=" + dt.Rows[i]["RowId"];

					try
					{
						Database.ExecuteText(con, updateSql);
					}
					catch (Exception ex)
					{
						ThirtPartyApi.insert_Error("Process_Data Line no-4579", ex.Message.ToString(), con);
						// Two known errors repair the table: truncation widens allpunchs to 4000
						// characters, and a missing Ot1 column adds OT1 to OT3. The failed update
						// is not retried, so this day keeps its old values until the next run.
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
								Database.ExecuteText(con, "Alter Table  Tran_Attendance Add OT1 int , OT2 int, OT3 int");
							}
							catch (Exception)
							{
							}
						}
					}

					// Per-day text values are cleared so nothing carries into the next row.
					punchForAttend = "";
					punchFilter = "";
					ShiftStartTime = "";
					ShiftEndTime = "";
					LunchStartTime = "";
					LunchEndTime = "";
					sqlIn1 = "";
					sqlOut2 = "";
					inTemperature = "";
					outTemperature = "";
					isAdjustment = 0;

					i = i + 1;
				}
			}
		}
		catch (Exception ex)
		{
			// A missing Process_Data_1 is created here with the employee, shift and office-time
			// join and the Sms_Api select. Nothing is processed in this call, and a later call can
			// use the new procedure.
			if (ex.Message.ToString() == "Could not find stored procedure 'Process_Data_1'.")
			{
				try
				{
					// The created procedure returns no row when ReginDate is present and falls
					// before ToDate. For a short or empty ReginDate, it accepts a ToDate up to 45
					// days after today.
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
			// Every failure that reaches this catch is logged, including the missing-procedure
			// case.
			ThirtPartyApi.insert_Error("Process_Data", ex.Message.ToString(), con);
		}
	}
}
