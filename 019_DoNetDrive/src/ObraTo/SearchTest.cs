/*
 * Drives face and fingerprint terminals by serial number over the TCP server and keeps the
 * company's user_info table and punches in step with them. Each command is addressed through
 * GetConnectorDetail, which finds the live connector through the key kept in Database.mTCPClient.
 * Most public methods hand the command to Run, which returns at once, awaits the command on a
 * background task and logs any failure to Error_list. The time-group methods go through Wait
 * instead and return a JSON status to the caller. The company connection string comes from
 * MachineDetails and is cached in CompanyDomain by connect_device. Most methods fall back to a
 * fresh lookup when that cache is empty, but DownloadUser and the log downloads write with the
 * cached value, so connect_device must run first on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using DoNetDrive.Core;
using DoNetDrive.Core.Command;
using DoNetDrive.Core.Connector;
using DoNetDrive.Core.Connector.TCPServer.Client;
using DoNetDrive.Protocol.Door8800.Door.Remote;
using DoNetDrive.Protocol.Door8800.Time;
using DoNetDrive.Protocol.Door8800.TimeGroup;
using DoNetDrive.Protocol.Fingerprint.AdditionalData;
using DoNetDrive.Protocol.Fingerprint.Data.Transaction;
using DoNetDrive.Protocol.Fingerprint.Person;
using DoNetDrive.Protocol.Fingerprint.Transaction;
using DoNetDrive.Protocol.OnlineAccess;
using Newtonsoft.Json;

namespace DoNetDrive.Protocol.Fingerprint.Test
{
    using Person = DoNetDrive.Protocol.Fingerprint.Data.Person;

    /// <summary>
    /// The device manager of the hardware service. The face and fingerprint terminals dial into
    /// the TCP server and are found by serial number in Database.mTCPClient; each method sends its
    /// commands to one terminal. Reads and writes for the site run on after the call returns, and
    /// a failure is written to the company's Error_list.
    /// </summary>
    public class SearchTest
    {
        /// <summary>
        /// Passed as the password of every command detail built by GetCommandDetail.
        /// </summary>
        private const string DevicePassword = "FFFFFFFF";
        /// <summary>
        /// Feature code types for ReadFeatureCode and WriteFeatureCode: the photo uses slot 1 of
        /// PhotoType, and fingerprints use slots 1 to 10 of FingerprintType.
        /// </summary>
        private const int PhotoType = 1;
        private const int FingerprintType = 2;

        /// <summary>
        /// Connection string of the company that owns the terminal last checked by connect_device.
        /// It is null before that call, or when the machine is not active in MachineDetails.
        /// </summary>
        private string CompanyDomain;

        /// <summary>
        /// 1 when the terminal is an active machine of a company in MachineDetails and is connected
        /// now, else 0.
        /// </summary>
        public int connect_device(string sn)
        {
            // Any exception, a failed database lookup included, ends in 0 instead of reaching the
            // caller.
            try
            {
                // Sets the cached company as a side effect, so later calls on this instance read
                // and write that company's database.
                CompanyDomain = GetCompanyDomain(sn);
                if (CompanyDomain == null)
                {
                    return 0;
                }
                string key;
                // Program adds a serial number to the map when the terminal sends a transaction
                // message, and removes it when the connection goes offline.
                if (Database.mTCPClient != null && Database.mTCPClient.TryGetValue(sn, out key))
                {
                    // The map holds only a key, so the connector is fetched again from the
                    // allocator, and it must still report IsActivity.
                    INConnector connector = ConnectorAllocator.GetAllocator().GetConnector(GetConnectorDetail(sn));
                    if (connector != null && connector.IsActivity)
                    {
                        return 1;
                    }
                }
            }
            catch (Exception)
            {
            }
            return 0;
        }

        /// <summary>Reads the terminal's persons into the company's user_info.</summary>
        public void DownloadUser(string sn)
        {
            // The result is read inside the completion callback, which Run invokes only after the
            // command finished without throwing.
            ReadPersonDataBase cmd = new ReadPersonDataBase(GetCommandDetail(sn));
            Run(sn, "DownloadUser", cmd, () =>
            {
                ReadPersonDataBase_Result result = (ReadPersonDataBase_Result)cmd.getResult();
                foreach (Person person in result.PersonList)
                {
                    SaveUser(sn, person);
                }
            });
        }

        public void SetTime(string sn)
        {
            Run(sn, "SetTime", new WriteTime(GetCommandDetail(sn)), null);
        }

        /// <summary>
        /// Reads a person's photo (type 1, for face users) or fingerprints (type 2) into user_info:
        /// the photo to imagedata as base64, the fingerprints to Finger_Data as "number,base64;" items.
        /// </summary>
        public void DdownloadEnrollPhoto(string sn, string userNo, string userName, int type)
        {
            // Uses the cached company if there is one, else looks it up here, before any
            // background work starts.
            string constr = CompanyDomain ?? GetCompanyDomain(sn);
            // uint.Parse throws here, on the caller's thread and before any command is sent, for
            // text that is not a whole number in range.
            uint userCode = uint.Parse(userNo);
            // Any type other than 1 takes the fingerprint branch.
            if (type == 1)
            {
                ReadFeatureCode cmd = new ReadFeatureCode(GetCommandDetail(sn), new ReadFeatureCode_Parameter(userCode, PhotoType, 1));
                Run(sn, "DdownloadEnrollPhoto", cmd, () =>
                {
                    ReadFeatureCode_Result result = (ReadFeatureCode_Result)cmd.getResult();
                    if (result.Result)
                    {
                        SetUserColumn(constr, "imagedata", userNo, Convert.ToBase64String(result.FileDatas));
                    }
                });
            }
            else
            {
                Task.Run(async () =>
                {
                    string fingers = "";
                    // Fingers are read one at a time, each awaited before the next, and a slot the
                    // terminal reports as empty is skipped. For example, fingers 2 and 7 enrolled
                    // give "2,<data>;7,<data>;".
                    for (int i = 1; i <= 10; i++)
                    {
                        ReadFeatureCode cmd = new ReadFeatureCode(GetCommandDetail(sn), new ReadFeatureCode_Parameter(userCode, FingerprintType, i));
                        try
                        {
                            await ConnectorAllocator.GetAllocator().AddCommandAsync(cmd);
                        }
                        catch (Exception ex)
                        {
                            // A failure on any finger ends the task before SetUserColumn runs, so
                            // fingers read before it are not saved.
                            Database.insert_Error("SearchTest.DdownloadEnrollPhoto " + sn, ex.Message, constr);
                            return;
                        }
                        ReadFeatureCode_Result result = (ReadFeatureCode_Result)cmd.getResult();
                        if (result.Result)
                        {
                            fingers = fingers + i + "," + Convert.ToBase64String(result.FileDatas) + ";";
                        }
                    }
                    // Written even when no finger was read, which replaces any earlier Finger_Data
                    // with an empty string.
                    SetUserColumn(constr, "Finger_Data", userNo, fingers);
                });
            }
        }

        public void DeleteUserList(string sn, string UserList)
        {
            // The whole list is parsed before anything is queued, so one bad number throws to the
            // caller and nothing is sent.
            List<uint> codes = SplitList(UserList).Select(uint.Parse).ToList();
            Run(sn, "DeleteUserList", new DeletePerson(GetCommandDetail(sn), new DeletePerson_Parameter(codes)), null);
        }

        /// <summary>Writes the listed users of user_info to the terminal, with their names and cards.</summary>
        public void UploadUserList(string sn, string UserList)
        {
            List<Person> persons = ReadUsers(sn, UserList);
            Run(sn, "UploadUserList", new AddPerson(GetCommandDetail(sn), new AddPerson_Parameter(persons)), null);
        }

        /// <summary>Type 1 makes the listed users administrators of the terminal, 0 normal users.</summary>
        public void Set_Remove_Admin(string sn, string UserList, int Type)
        {
            List<Person> persons = ReadUsers(sn, UserList);
            foreach (Person person in persons)
            {
                // The persons are sent again in full from user_info, and only Identity is
                // replaced.
                person.Identity = Type;
            }
            Run(sn, "Set_Remove_Admin", new AddPerson(GetCommandDetail(sn), new AddPerson_Parameter(persons)), null);
        }

        public void Removeadmin(string sn, string UserList)
        {
            Set_Remove_Admin(sn, UserList, 0);
        }

        public void UploadCardindevice(string sn, string UserList)
        {
            // Users whose card is 0 are left out. This includes users missing from user_info and
            // those whose CardNo did not parse.
            List<Person> persons = ReadUsers(sn, UserList).Where(p => p.CardData > 0).ToList();
            Run(sn, "UploadCardindevice", new AddPerson(GetCommandDetail(sn), new AddPerson_Parameter(persons)), null);
        }

        public void RemovecardList(string sn, string UserList)
        {
            List<Person> persons = ReadUsers(sn, UserList);
            foreach (Person person in persons)
            {
                // Sent through AddPerson again with CardData 0. The other fields come from
                // user_info.
                person.CardData = 0;
            }
            Run(sn, "RemovecardList", new AddPerson(GetCommandDetail(sn), new AddPerson_Parameter(persons)), null);
        }

        /// <summary>
        /// Registers a person from a photo: the person, then the photo fitted to the terminal
        /// (320x420, 42880 bytes at most) as its face.
        /// </summary>
        public void UploadUserfromphoto(string sn, string Empid, string UserName, string Imagedata)
        {
            string constr = CompanyDomain ?? GetCompanyDomain(sn);
            Task.Run(async () =>
            {
                try
                {
                    // Decoding, resizing, the person add and the face write all sit in one try. A
                    // bad base64 string or user number is therefore logged, not thrown, and the
                    // face is written only after the add has completed.
                    byte[] photo = ImageTool.ConvertImage(Convert.FromBase64String(Imagedata), 320, 420, 42880, true);
                    Person person = new Person { UserCode = uint.Parse(Empid), PName = UserName, IsFaceFeatureCode = true };
                    await ConnectorAllocator.GetAllocator().AddCommandAsync(new AddPerson(GetCommandDetail(sn), new AddPerson_Parameter(new List<Person> { person })));
                    await ConnectorAllocator.GetAllocator().AddCommandAsync(new WriteFeatureCode(GetCommandDetail(sn), new WriteFeatureCode_Parameter(person.UserCode, PhotoType, 1, photo)));
                }
                catch (Exception ex)
                {
                    // Falls back to the master connection string when no company was found.
                    Database.insert_Error("SearchTest.UploadUserfromphoto " + sn, ex.Message, constr ?? Database._WF_APPLICATION);
                }
            });
        }

        /// <summary>Writes the photos kept in user_info.imagedata to the terminal.</summary>
        public void UploadUserEnrolldataFace(string sn, string UserList)
        {
            string constr = CompanyDomain ?? GetCompanyDomain(sn);
            foreach (string userNo in SplitList(UserList))
            {
                // Users with no stored photo are skipped. Each photo goes out through its own Run
                // task, so the photos are not sent in a fixed order.
                string photo = GetUserColumn(constr, "imagedata", userNo);
                if (!string.IsNullOrEmpty(photo))
                {
                    Run(sn, "UploadUserEnrolldataFace", new WriteFeatureCode(GetCommandDetail(sn), new WriteFeatureCode_Parameter(uint.Parse(userNo), PhotoType, 1, Convert.FromBase64String(photo))), null);
                }
            }
        }

        /// <summary>Writes the fingerprints kept in user_info.Finger_Data to the terminal.</summary>
        public void UploadUserEnrolldataFinger(string sn, string UserList)
        {
            string constr = CompanyDomain ?? GetCompanyDomain(sn);
            foreach (string userNo in SplitList(UserList))
            {
                // Finger_Data is split on ';' and then on ','. For example, "2,<data>;7,<data>;"
                // gives slot 2 and slot 7, and SplitList drops the empty trailing item.
                foreach (string finger in SplitList(GetUserColumn(constr, "Finger_Data", userNo), ';'))
                {
                    string[] item = finger.Split(',');
                    Run(sn, "UploadUserEnrolldataFinger", new WriteFeatureCode(GetCommandDetail(sn), new WriteFeatureCode_Parameter(uint.Parse(userNo), FingerprintType, int.Parse(item[0]), Convert.FromBase64String(item[1]))), null);
                }
            }
        }

        /// <summary>Reads the records not read yet and stores them as punches.</summary>
        public void DownloadLogs(string sn)
        {
            // Reads only the OnCardTransaction database, starting from the terminal's read index.
            ReadTransactionDatabase cmd = new ReadTransactionDatabase(GetCommandDetail(sn), new ReadTransactionDatabase_Parameter(e_TransactionDatabaseType.OnCardTransaction, 60000));
            Run(sn, "DownloadLogs", cmd, () => SaveLogs(sn, (ReadTransactionDatabase_Result)cmd.getResult()));
        }

        /// <summary>Reads every record the terminal keeps and stores them as punches.</summary>
        public void DownloadLogsAll(string sn)
        {
            // Reads by index from 1, so the terminal's read index does not decide where reading
            // starts.
            ReadTransactionDatabaseByIndex cmd = new ReadTransactionDatabaseByIndex(GetCommandDetail(sn), new ReadTransactionDatabaseByIndex_Parameter(e_TransactionDatabaseType.OnCardTransaction, 1, 60000));
            Run(sn, "DownloadLogsAll", cmd, () => SaveLogs(sn, (ReadTransactionDatabase_Result)cmd.getResult()));
        }

        /// <summary>Sets the read index back to the start, so the next download reads every record again.</summary>
        public void RepairLogIndex(string sn)
        {
            // Writing 0 to the OnCardTransaction read index is what DownloadLogs then starts from.
            Run(sn, "RepairLogIndex", new WriteTransactionDatabaseReadIndex(GetCommandDetail(sn), new WriteTransactionDatabaseReadIndex_Parameter(e_TransactionDatabaseType.OnCardTransaction, 0)), null);
        }

        /// <summary>The time groups as rows: group, weekday and its segments.</summary>
        public string ReadTimeGroupOld(string sn)
        {
            ReadTimeGroup cmd = new ReadTimeGroup(GetCommandDetail(sn));
            // Blocks until the terminal answers; on failure the JSON status is returned in place
            // of the rows.
            string error = Wait(cmd);
            if (error != null)
            {
                return error;
            }
            List<object> rows = new List<object>();
            foreach (WeekTimeGroup group in ((ReadTimeGroup_Result)cmd.getResult()).ListWeekTimeGroup)
            {
                for (int day = 0; day < 7; day++)
                {
                    // Index 0 of Days is labelled Monday, since (0+1)%7 is 1, DayOfWeek.Monday.
                    // Index 6 gives 0, which is Sunday.
                    rows.Add(new { TimeGroup = group.Index, Week = ((DayOfWeek)((day + 1) % 7)).ToString(), Time = string.Join(",", group.Days[day]) });
                }
            }
            return JsonConvert.SerializeObject(rows);
        }

        /// <summary>The time groups as JSON, in the form WriteTimeGroup takes.</summary>
        public string ReadTimeGroup(string sn)
        {
            ReadTimeGroup cmd = new ReadTimeGroup(GetCommandDetail(sn));
            string error = Wait(cmd);
            if (error != null)
            {
                return error;
            }
            return JsonConvert.SerializeObject(((ReadTimeGroup_Result)cmd.getResult()).ListWeekTimeGroup);
        }

        public string WriteTimeGroup(string sn, string JsonData)
        {
            List<WeekTimeGroup> groups = JsonConvert.DeserializeObject<List<WeekTimeGroup>>(JsonData);
            // Malformed JSON throws from DeserializeObject to the caller before anything is sent.
            // After that, a null from Wait means success.
            return Wait(new AddTimeGroup(GetCommandDetail(sn), new AddTimeGroup_Parameter(groups))) ?? "{\"status\": \"success\"}";
        }

        public string ClearTimeGroup(string sn)
        {
            return Wait(new ClearTimeGroup(GetCommandDetail(sn))) ?? "{\"status\": \"success\"}";
        }

        public void OpenDoor(string sn)
        {
            Run(sn, "OpenDoor", new OpenDoor(GetCommandDetail(sn)), null);
        }

        /// <summary>The company's connection string for an active machine, or null.</summary>
        private static string GetCompanyDomain(string sn)
        {
            // Queries the master database. Active=1 leaves out disabled machines, and a missing
            // row or NULL Domain gives null.
            using (SqlConnection conn = new SqlConnection(Database._WF_APPLICATION))
            using (SqlCommand cmd = new SqlCommand("Select Domain from MachineDetails where Srno=@Srno and Active=1", conn))
            {
                cmd.Parameters.AddWithValue("@Srno", sn);
                conn.Open();
                object domain = cmd.ExecuteScalar();
                return domain == null || domain == DBNull.Value ? null : domain.ToString().Trim();
            }
        }

        /// <summary>The terminal's channel; a terminal not connected gets a channel nobody holds.</summary>
        private static INConnectorDetail GetConnectorDetail(string sn)
        {
            string key;
            if (Database.mTCPClient != null && Database.mTCPClient.TryGetValue(sn, out key))
            {
                // A detail holding only the key is used to find the live connector. Its remote
                // endpoint and client id are then copied into the detail the command is addressed
                // to.
                TCPServerClientDetail client = ConnectorAllocator.GetAllocator().GetConnector(new Database.MyTCPServerClientDetail(key, null, 0))?.GetConnectorDetail() as TCPServerClientDetail;
                if (client != null)
                {
                    return new Database.MyTCPServerClientDetail(key, client.Remote, (int)client.ClientID) { SN = sn };
                }
            }
            // Used when the terminal is not in the map or its connector is gone: the serial number
            // itself is the key, with endpoint "none" and port 0.
            return new Database.MyTCPServerClientDetail(sn, new IPDetail("none", 0), 0) { SN = sn };
        }

        private static INCommandDetail GetCommandDetail(string sn)
        {
            return new OnlineAccessCommandDetail(GetConnectorDetail(sn), sn, DevicePassword);
        }

        /// <summary>Sends the command and, once the terminal answers, does what follows.</summary>
        private void Run(string sn, string name, INCommand cmd, Action completed)
        {
            // Copied before the task starts, so a later connect_device for another terminal does
            // not change where this failure is logged.
            string constr = CompanyDomain;
            Task.Run(async () =>
            {
                try
                {
                    await ConnectorAllocator.GetAllocator().AddCommandAsync(cmd);
                    // The completion runs in the same try on the background task, so a database
                    // error in it is logged like a command error.
                    completed?.Invoke();
                }
                catch (Exception ex)
                {
                    try
                    {
                        // A failed lookup here is swallowed so that the error can still be logged
                        // to the master database.
                        constr = constr ?? GetCompanyDomain(sn);
                    }
                    catch (Exception)
                    {
                    }
                    Database.insert_Error("SearchTest." + name + " " + sn, ex.Message, constr ?? Database._WF_APPLICATION);
                }
            });
        }

        /// <summary>Sends the command and waits: null when done, else the status to answer.</summary>
        private static string Wait(INCommand cmd)
        {
            try
            {
                // Blocks the calling thread until the command finishes or throws.
                ConnectorAllocator.GetAllocator().AddCommandAsync(cmd).GetAwaiter().GetResult();
                return null;
            }
            catch (Exception ex)
            {
                // For example, an exception with message X returns {"status":"X"}.
                return JsonConvert.SerializeObject(new { status = ex.Message });
            }
        }

        private static IEnumerable<string> SplitList(string list, char separator = ',')
        {
            // A null list gives no items, and items are trimmed with blanks dropped. For example,
            // " 5, ,7" gives "5" and "7".
            return (list ?? "").Split(separator).Select(s => s.Trim()).Where(s => s.Length > 0);
        }

        /// <summary>The listed users of user_info as terminal persons.</summary>
        private List<Person> ReadUsers(string sn, string UserList)
        {
            string constr = CompanyDomain ?? GetCompanyDomain(sn);
            List<Person> persons = new List<Person>();
            foreach (string userNo in SplitList(UserList))
            {
                DataTable dt = new DataTable();
                using (SqlDataAdapter adap = new SqlDataAdapter("select UserNo,UserName,UserDepartment,UserPosition,CardNo,Password_1,UserID,Face,Numberoffingerprint from user_info where UserNo=@UserNo", constr))
                {
                    adap.SelectCommand.Parameters.AddWithValue("@UserNo", userNo);
                    adap.Fill(dt);
                }
                // A user number with no user_info row still yields a person that has only UserCode
                // set.
                Person person = new Person { UserCode = uint.Parse(userNo) };
                if (dt.Rows.Count > 0)
                {
                    DataRow row = dt.Rows[0];
                    ulong card;
                    // SaveUser stores CardNo as decimal then "(0x...)", and only the part before
                    // '(' is parsed. For example, "00000000000000012345(0x0000000000003039)" gives
                    // 12345, and text that does not parse leaves 0.
                    ulong.TryParse(row["CardNo"].ToString().Split('(')[0].Trim(), out card);
                    int fingers;
                    int.TryParse(row["Numberoffingerprint"].ToString(), out fingers);
                    person.PName = row["UserName"].ToString().Trim();
                    person.Dept = row["UserDepartment"].ToString().Trim();
                    person.Job = row["UserPosition"].ToString().Trim();
                    person.CardData = card;
                    person.Password = row["Password_1"].ToString().Trim();
                    // Only the exact texts SaveUser writes map back: "Administrator" gives 1, and
                    // "Yes" marks a face.
                    person.Identity = row["UserID"].ToString() == "Administrator" ? 1 : 0;
                    person.IsFaceFeatureCode = row["Face"].ToString() == "Yes";
                    person.FingerprintFeatureCodeCout = fingers;
                }
                persons.Add(person);
            }
            return persons;
        }

        /// <summary>Adds the person to user_info, or updates the row of its user number.</summary>
        private void SaveUser(string sn, Person person)
        {
            // Names for CardStatus 0 to 3. Any higher value is stored as its number.
            string[] status = { "Normal", "Lost", "Blacklist", "Deleted" };
            int fingers = 0;
            for (int i = 0; i < 10; i++)
            {
                // The field is treated as a bit mask of ten fingers, and the stored count is its
                // set bits. For example, 517 (bits 0, 2 and 9) gives 3.
                fingers += (person.FingerprintFeatureCodeCout >> i) & 1;
            }
            // Uses CompanyDomain as is, so connect_device must already have set it for this
            // terminal's company.
            using (SqlConnection conn = new SqlConnection(CompanyDomain))
            using (SqlCommand cmd = new SqlCommand("update user_info set DeviceSrno=@DeviceSrno,UserName=@UserName,UserDepartment=@UserDepartment,UserPosition=@UserPosition,CardNo=@CardNo,Password_1=@Password_1,Face=@Face,Numberoffingerprint=@Numberoffingerprint,UserID=@UserID,ExpirationDate=@ExpirationDate,OpeningTimePeriod=@OpeningTimePeriod,EffectiveTimes=@EffectiveTimes,Normallyopenprivilege=@Normallyopenprivilege,status=@status where UserNo=@UserNo", conn))
            {
                cmd.Parameters.AddWithValue("@DeviceSrno", sn);
                cmd.Parameters.AddWithValue("@UserNo", person.UserCode.ToString());
                cmd.Parameters.AddWithValue("@UserName", person.PName);
                cmd.Parameters.AddWithValue("@UserDepartment", person.Dept);
                cmd.Parameters.AddWithValue("@UserPosition", person.Job);
                // For example, card 12345 is stored as "00000000000000012345(0x0000000000003039)",
                // which is the form ReadUsers parses back.
                cmd.Parameters.AddWithValue("@CardNo", person.CardData.ToString("D20") + "(0x" + person.CardData.ToString("X16") + ")");
                cmd.Parameters.AddWithValue("@Password_1", person.Password);
                cmd.Parameters.AddWithValue("@Face", person.IsFaceFeatureCode ? "Yes" : "No");
                cmd.Parameters.AddWithValue("@Numberoffingerprint", fingers.ToString());
                cmd.Parameters.AddWithValue("@UserID", person.Identity == 1 ? "Administrator" : "Normal User");
                cmd.Parameters.AddWithValue("@ExpirationDate", person.Expiry.ToString("yyyy-MM-dd HH:mm:ss"));
                cmd.Parameters.AddWithValue("@OpeningTimePeriod", person.OpenTimes == 65535 ? "No Limit(65535)" : person.OpenTimes.ToString());
                cmd.Parameters.AddWithValue("@EffectiveTimes", person.TimeGroup.ToString());
                cmd.Parameters.AddWithValue("@Normallyopenprivilege", person.CardType == 1 ? "Yes" : "No");
                cmd.Parameters.AddWithValue("@status", person.CardStatus < status.Length ? status[person.CardStatus] : person.CardStatus.ToString());
                conn.Open();
                // Update first. If no row was affected the user number is new, and the same
                // parameters are reused for an insert with an empty imagedata.
                if (cmd.ExecuteNonQuery() == 0)
                {
                    cmd.CommandText = "Insert into user_info(DeviceSrno,UserNo,UserName,UserDepartment,UserPosition,CardNo,Password_1,Face,Numberoffingerprint,UserID,ExpirationDate,OpeningTimePeriod,EffectiveTimes,Normallyopenprivilege,status,imagedata) Values(@DeviceSrno,@UserNo,@UserName,@UserDepartment,@UserPosition,@CardNo,@Password_1,@Face,@Numberoffingerprint,@UserID,@ExpirationDate,@OpeningTimePeriod,@EffectiveTimes,@Normallyopenprivilege,@status,'')";
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>Stores each record through the punch procedure, under the terminal's serial number.</summary>
        private void SaveLogs(string sn, ReadTransactionDatabase_Result result)
        {
            foreach (CardTransaction record in result.TransactionList)
            {
                // Every record goes to the punch procedure with the same fixed arguments apart
                // from user, time and serial number, into CompanyDomain as cached.
                Database.uploadattendnace(CompanyDomain, record.UserCode.ToString(), record.TransactionDate.ToString("yyyy-MM-dd HH:mm:ss"), "1", "N", "N", "", "", sn, null);
            }
        }

        private static string GetUserColumn(string constr, string column, string userNo)
        {
            using (SqlConnection conn = new SqlConnection(constr))
            using (SqlCommand cmd = new SqlCommand("select " + column + " from user_info where UserNo=@UserNo", conn))
            {
                cmd.Parameters.AddWithValue("@UserNo", userNo);
                conn.Open();
                // Convert.ToString turns a missing row, or a NULL, into an empty string.
                return Convert.ToString(cmd.ExecuteScalar());
            }
        }

        private static void SetUserColumn(string constr, string column, string userNo, string value)
        {
            using (SqlConnection conn = new SqlConnection(constr))
            using (SqlCommand cmd = new SqlCommand("update user_info set " + column + "=@Value where UserNo=@UserNo", conn))
            {
                cmd.Parameters.AddWithValue("@Value", value);
                cmd.Parameters.AddWithValue("@UserNo", userNo);
                conn.Open();
                // A user number with no row simply updates nothing.
                cmd.ExecuteNonQuery();
            }
        }
    }
}
