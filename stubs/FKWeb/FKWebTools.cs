// Stands in for the FK device command SDK's FKWebTools. Commands for FK push devices are queued in
// the master database, where the device server picks them up and writes the result back:
// tbl_fkcmd_trans (trans_id, device_id, cmd_code, status WAIT/RUN/RESULT/CANCELLED, update_time,
// return_code), tbl_fkcmd_trans_cmd_param (trans_id, device_id, cmd_param) and
// tbl_fkcmd_trans_cmd_result; device state is read from tbl_fkdevice_status.
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using FKConfig;

namespace FKWeb
{
    // The site passes the result buffers both with ref and with out; C# takes both forms of a
    // method only when they are declared at two levels of a class, so the out forms are here.
    public class FKWebToolsBase
    {
        public static int GetBinarySize(byte[] abytSrc, out byte[] abytRest)
        {
            abytRest = null;
            return FKWebTools.GetBinarySize(abytSrc, ref abytRest);
        }

        public static void GetBinaryData(byte[] abytSrc, int nSize, out byte[] abytData, out byte[] abytRest)
        {
            abytData = null;
            abytRest = null;
            FKWebTools.GetBinaryData(abytSrc, nSize, ref abytData, ref abytRest);
        }
    }

    public class FKWebTools : FKWebToolsBase
    {
        public static int BACKUP_FP_0 = 0;
        public static int BACKUP_FP_9 = 9;
        public static int BACKUP_PSW = 10;
        public static int BACKUP_CARD = 11;
        public static int BACKUP_FACE = 12;
        public static int BACKUP_USER_PHOTO = 13;
        public static int BACKUP_MAX = 13;

        // The user being moved between the pages and a device: fingerprints by backup number, face
        // and photo.
        public static byte[][] mFinger = NewFingers();
        public static byte[] mFace = new byte[0];
        public static byte[] mPhoto = new byte[0];

        private static readonly object TransLock = new object();

        private static byte[][] NewFingers()
        {
            byte[][] fingers = new byte[BACKUP_FP_9 + 1][];
            for (int i = 0; i < fingers.Length; i++) fingers[i] = new byte[0];
            return fingers;
        }

        // An open connection to the database the commands are queued in.
        public static SqlConnection GetDBPool()
        {
            SqlConnection sqlConn = new SqlConnection(ConfigurationManager.ConnectionStrings[FKDatabase.ConnectionStringName].ConnectionString);
            sqlConn.Open();
            return sqlConn;
        }

        // Queues one command for a device and returns its transaction id.
        public static string MakeCmd(SqlConnection sqlConn, string sCmdCode, string sDevId, byte[] abytCmdParam)
        {
            lock (TransLock)
            {
                SqlCommand idCmd = new SqlCommand("SELECT ISNULL(MAX(CAST(trans_id AS int)), 0) + 1 FROM " + FKDatabase.CmdTrans, sqlConn);
                string transId = Convert.ToString(idCmd.ExecuteScalar());

                SqlCommand cmd = new SqlCommand("INSERT INTO " + FKDatabase.CmdTrans + " (trans_id, device_id, cmd_code, status, update_time) VALUES (@trans_id, @dev_id, @cmd_code, 'WAIT', GETDATE())", sqlConn);
                cmd.Parameters.Add("@trans_id", SqlDbType.VarChar, 16).Value = transId;
                cmd.Parameters.Add("@dev_id", SqlDbType.VarChar, 24).Value = sDevId;
                cmd.Parameters.Add("@cmd_code", SqlDbType.VarChar, 32).Value = sCmdCode;
                cmd.ExecuteNonQuery();

                if (abytCmdParam != null && abytCmdParam.Length > 0)
                {
                    SqlCommand paramCmd = new SqlCommand("INSERT INTO " + FKDatabase.CmdParam + " (trans_id, device_id, cmd_param) VALUES (@trans_id, @dev_id, @cmd_param)", sqlConn);
                    paramCmd.Parameters.Add("@trans_id", SqlDbType.VarChar, 16).Value = transId;
                    paramCmd.Parameters.Add("@dev_id", SqlDbType.VarChar, 24).Value = sDevId;
                    paramCmd.Parameters.Add("@cmd_param", SqlDbType.VarBinary, -1).Value = abytCmdParam;
                    paramCmd.ExecuteNonQuery();
                }
                return transId;
            }
        }

        // MakeCmd on a connection of its own.
        public static string MakeCmd2024(string sConnectionString, string sCmdCode, string sDevId, byte[] abytCmdParam)
        {
            using (SqlConnection sqlConn = new SqlConnection(sConnectionString))
            {
                sqlConn.Open();
                return MakeCmd(sqlConn, sCmdCode, sDevId, abytCmdParam);
            }
        }

        public static void ExecuteSimpleCmd(SqlConnection sqlConn, string sSql)
        {
            new SqlCommand(sSql, sqlConn).ExecuteNonQuery();
        }

        // Shows whether the device has reported within the last 30 minutes; returns 1 if so, else 0.
        public static int CheckDeviceLives(SqlConnection sqlConn, Image imgStatus, Label txtUpdateTime, string sDevId)
        {
            SqlCommand cmd = new SqlCommand("SELECT connected, last_update_time FROM " + FKDatabase.DeviceStatus + " WHERE device_id = @device_id", sqlConn);
            cmd.Parameters.AddWithValue("@device_id", sDevId ?? "");
            int alive = 0;
            using (SqlDataReader reader = cmd.ExecuteReader())
            {
                if (reader.Read())
                {
                    DateTime lastUpdate = reader.IsDBNull(1) ? DateTime.MinValue : reader.GetDateTime(1);
                    if (!reader.IsDBNull(0) && Convert.ToInt32(reader.GetValue(0)) == 1 && DateTime.Now - lastUpdate <= TimeSpan.FromMinutes(30))
                    {
                        alive = 1;
                    }
                    if (txtUpdateTime != null && lastUpdate != DateTime.MinValue)
                    {
                        txtUpdateTime.Text = Convert.ToString(lastUpdate);
                    }
                }
            }
            if (imgStatus != null)
            {
                imgStatus.ImageUrl = alive == 1 ? "~/images/greenon.png" : "~/images/redon.png";
            }
            return alive;
        }

        public static void ConcateByteArray(ref byte[] abytDest, byte[] abytSrc)
        {
            if (abytSrc == null || abytSrc.Length == 0) return;
            byte[] joined = new byte[abytDest.Length + abytSrc.Length];
            Array.Copy(abytDest, joined, abytDest.Length);
            Array.Copy(abytSrc, 0, joined, abytDest.Length, abytSrc.Length);
            abytDest = joined;
        }

        // Appends one block: the 4-byte length, then the data.
        public static void AppendBinaryData(ref byte[] abytDest, byte[] abytSrc)
        {
            byte[] data = abytSrc ?? new byte[0];
            ConcateByteArray(ref abytDest, BitConverter.GetBytes(data.Length));
            ConcateByteArray(ref abytDest, data);
        }

        // Reads the length of the first block and leaves what follows the length in abytRest.
        public static int GetBinarySize(byte[] abytSrc, ref byte[] abytRest)
        {
            if (abytSrc == null || abytSrc.Length < 4)
            {
                abytRest = new byte[0];
                return 0;
            }
            int size = BitConverter.ToInt32(abytSrc, 0);
            byte[] rest = new byte[abytSrc.Length - 4];
            Array.Copy(abytSrc, 4, rest, 0, rest.Length);
            abytRest = rest;
            return Math.Max(0, Math.Min(size, rest.Length));
        }

        // Takes the first nSize bytes into abytData and leaves the rest in abytRest.
        public static void GetBinaryData(byte[] abytSrc, int nSize, ref byte[] abytData, ref byte[] abytRest)
        {
            byte[] src = abytSrc ?? new byte[0];
            int size = Math.Max(0, Math.Min(nSize, src.Length));
            byte[] data = new byte[size];
            byte[] rest = new byte[src.Length - size];
            Array.Copy(src, data, size);
            Array.Copy(src, size, rest, 0, rest.Length);
            abytData = data;
            abytRest = rest;
        }

        // "BIN_<n>": how a command's JSON names the n-th block that follows it.
        public static string GetBinIndexString(int nIndex)
        {
            return "BIN_" + nIndex;
        }

        public static int GetBinIndex(string sBinIndex)
        {
            int index;
            if (sBinIndex != null && sBinIndex.StartsWith("BIN_") && int.TryParse(sBinIndex.Substring(4), out index))
            {
                return index;
            }
            return -1;
        }

        public static string GetFKTimeString14(DateTime dt)
        {
            return dt.ToString("yyyyMMddHHmmss");
        }

        public static string TimeToString(DateTime dt)
        {
            return dt.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }

    // The SDK's second name for the same tools and the same user buffers.
    public class FKWebTools1 : FKWebTools
    {
    }
}
