// Part of the SQL Server stand-in: start-up, the listener and the TDS conversation with each client.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        /// <summary>Arguments: --port N (or SQLSTANDIN_PORT, default 1433), --data folder (or SQLSTANDIN_DATA, default ./data),
        /// --init script.sql: run in master (batches split on GO lines) when the data folder had no master database yet.</summary>
        public static void Main(string[] args)
        {
            int port = int.TryParse(Environment.GetEnvironmentVariable("SQLSTANDIN_PORT"), out var ep) ? ep : 1433;
            string data = Environment.GetEnvironmentVariable("SQLSTANDIN_DATA") ?? "data", init = null;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--port") port = int.Parse(args[++i]);
                else if (args[i] == "--data") data = args[++i];
                else if (args[i] == "--init") init = args[++i];
            }
            var server = new Server(Path.GetFullPath(data));
            if (init != null && server.CreatedMaster) RunScript(server, init);
            // Binds to the loopback address only, so clients on other machines cannot connect; SQL
            // Server listens on the addresses it is configured for.
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port}, data in {server.DataDir}");
            while (true)
            {
                var client = listener.AcceptTcpClient();
                client.NoDelay = true;
                var t = new Thread(() => new TdsConnection(server, client).Run()) { IsBackground = true };
                t.Start();
            }
        }

        /// <summary>Runs a T-SQL script as a client would, batch by batch; errors are printed.</summary>
        static void RunScript(Server server, string path)
        {
            var ts = new TdsStream(Stream.Null);
            var w = new TdsWriter(ts) { OnError = (n, m) => Console.Error.WriteLine($"{path}: error {n}: {m}") };
            using var session = new Session(server, "master", w, 50);
            foreach (var batch in System.Text.RegularExpressions.Regex.Split(File.ReadAllText(path), @"^\s*GO\s*$", System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.IgnoreCase))
            {
                if (batch.Trim().Length == 0) continue;
                session.ExecuteBatch(batch);
                ts.Flush();
            }
        }
    }

    /// <summary>One client connection: pre-login, login, then batches, RPC calls and attention signals.</summary>
    public sealed class TdsConnection
    {
        static int nextSpid = 51;
        readonly Server server;
        readonly TcpClient client;
        readonly TdsStream ts;
        readonly TdsWriter w;
        readonly int spid = Interlocked.Increment(ref nextSpid);
        uint tdsVersion = 0x74000004;
        Session session;
        string loginDatabase;

        public TdsConnection(Server server, TcpClient client)
        {
            this.server = server; this.client = client;
            ts = new TdsStream(client.GetStream());
            w = new TdsWriter(ts);
        }

        public void Run()
        {
            try
            {
                while (true)
                {
                    var msg = ts.ReadMessage(out byte type);
                    if (msg == null) break;
                    switch (type)
                    {
                        case TdsStream.PreLogin: PreLogin(msg); break;
                        case TdsStream.Login7: if (!Login(msg)) return; break;
                        case TdsStream.SqlBatch: Batch(msg); break;
                        case TdsStream.Rpc: Rpc(msg); break;
                        // Attention is read only between messages, after the previous batch has
                        // finished, so it cancels nothing; SQL Server stops the request in
                        // progress.
                        case TdsStream.Attention:
                            w.WriteDone(TdsWriter.Done, TdsWriter.DoneAttn, 0, 0); ts.Flush(); break;
                        case TdsStream.TransactionManager: TransactionManager(msg); break;
                        default:
                            w.WriteMessage(true, 4002, 1, 20, "The incoming tabular data stream (TDS) protocol stream is incorrect. The stream ended unexpectedly.", "", 0);
                            w.WriteDone(TdsWriter.Done, TdsWriter.DoneError, 0, 0); ts.Flush(); break;
                    }
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
            catch (Exception ex) { Console.Error.WriteLine($"spid {spid}: {ex}"); }
            finally
            {
                session?.Dispose();
                client.Close();
            }
        }

        /// <summary>
        /// The client's pre-login options are never read, so every client gets the same reply; SQL
        /// Server answers according to what the client asked for, such as its encryption setting.
        /// </summary>
        void PreLogin(byte[] msg)
        {
            // Options: VERSION, ENCRYPTION (not supported: no TLS), INSTOPT, THREADID, MARS (off).
            var opts = new List<(byte token, byte[] data)>
            {
                (0, new byte[] { 15, 0, 0x10, 0x39, 0, 0 }),
                (1, new byte[] { 2 }),
                (2, new byte[] { 0 }),
                (3, new byte[0]),
                (4, new byte[] { 0 }),
            };
            int offset = opts.Count * 5 + 1;
            var bw = ts.Out;
            foreach (var o in opts)
            {
                bw.Write(o.token); bw.Write((byte)(offset >> 8)); bw.Write((byte)offset);
                bw.Write((byte)(o.data.Length >> 8)); bw.Write((byte)o.data.Length);
                offset += o.data.Length;
            }
            bw.Write((byte)0xFF);
            foreach (var o in opts) bw.Write(o.data);
            ts.Flush();
        }

        bool Login(byte[] msg)
        {
            var r = new TdsReader(msg);
            r.Int();
            uint clientVersion = r.UInt();
            int packetSize = r.Int();
            r.Pos = 27; byte flags3 = r.Byte();
            string Field(int at)
            {
                r.Pos = at; int off = r.UShort(), len = r.UShort();
                r.Pos = off; return r.Unicode(len);
            }
            string user = Field(40);
            string db = Field(68);
            string appName = Field(48);
            if (clientVersion < tdsVersion) tdsVersion = clientVersion switch
            {
                >= 0x730B0003 => 0x730B0003, >= 0x730A0003 => 0x730A0003, >= 0x72090002 => 0x72090002, _ => 0x71000001
            };
            if (packetSize >= 512 && packetSize <= 32767) ts.PacketSize = packetSize;
            if (string.IsNullOrEmpty(db)) db = "master";
            // No password or user check is made: any login naming an existing database succeeds,
            // whereas SQL Server authenticates the user first.
            string real = server.FindDatabase(db);
            if (real == null)
            {
                w.WriteMessage(true, 4060, 1, 11, $"Cannot open database \"{db}\" requested by the login. The login failed.", "", 1);
                w.WriteMessage(true, 18456, 1, 14, $"Login failed for user '{user}'.", "", 1);
                w.WriteDone(TdsWriter.Done, TdsWriter.DoneError, 0, 0);
                ts.Flush();
                return false;
            }
            loginDatabase = real;
            session = new Session(server, real, w, spid);
            w.WriteEnvChange(1, real, "master");
            w.WriteMessage(false, 5701, 2, 0, $"Changed database context to '{real}'.", "", 1);
            w.WriteCollationChange();
            w.WriteEnvChange(2, "us_english", "");
            w.WriteMessage(false, 5703, 1, 0, "Changed language setting to us_english.", "", 1);
            w.WriteLoginAck(tdsVersion);
            w.WriteEnvChange(4, ts.PacketSize.ToString(), "4096");
            if ((flags3 & 0x10) != 0) w.WriteFeatureExtAck();
            w.WriteDone(TdsWriter.Done, 0, 0, 0);
            ts.Flush();
            return true;
        }

        void ResetIfAsked()
        {
            if (!ts.ResetConnection) return;
            string before = session.Database;
            session.Reset(loginDatabase);
            if (!string.Equals(before, session.Database, StringComparison.OrdinalIgnoreCase)) w.WriteEnvChange(1, session.Database, before);
        }

        void Batch(byte[] msg)
        {
            var r = new TdsReader(msg);
            if (tdsVersion >= 0x72000000) r.SkipAllHeaders();
            string text = Encoding.Unicode.GetString(msg, r.Pos, msg.Length - r.Pos);
            ResetIfAsked();
            session.ExecuteBatch(text);
            ts.Flush();
        }

        void Rpc(byte[] msg)
        {
            var r = new TdsReader(msg);
            if (tdsVersion >= 0x72000000) r.SkipAllHeaders();
            ResetIfAsked();
            var calls = new List<(string name, List<TdsReader.Param> pars)>();
            try
            {
                while (!r.End)
                {
                    string name;
                    int nameLen = r.UShort();
                    if (nameLen == 0xFFFF)
                    {
                        int id = r.UShort();
                        // Only ids 10 to 13 and 15 get SQL Server's names; id 2 becomes
                        // "sp_cursor2" where SQL Server means sp_cursoropen, and id 14 becomes
                        // "sp_cursor14" instead of sp_prepexecrpc.
                        name = id switch
                        {
                            10 => "sp_executesql", 11 => "sp_prepare", 12 => "sp_execute", 13 => "sp_prepexec", 15 => "sp_unprepare",
                            _ => "sp_cursor" + id
                        };
                    }
                    else name = r.Unicode(nameLen);
                    r.UShort(); // option flags
                    var pars = new List<TdsReader.Param>();
                    while (!r.End)
                    {
                        byte next = msg[r.Pos];
                        if (next == 0x80 || next == 0xFF || next == 0xFE) { r.Pos++; break; }
                        pars.Add(r.ReadParam());
                    }
                    calls.Add((name, pars));
                }
            }
            catch (TsqlError e)
            {
                w.WriteMessage(true, e.Number, e.State, e.Class, e.Message, "", 1);
                w.WriteDone(TdsWriter.Done, TdsWriter.DoneError, 0, 0);
                ts.Flush();
                return;
            }
            for (int i = 0; i < calls.Count; i++) session.ExecuteRpc(calls[i].name, calls[i].pars, i == calls.Count - 1);
            ts.Flush();
        }

        void TransactionManager(byte[] msg)
        {
            var r = new TdsReader(msg);
            if (tdsVersion >= 0x72000000) r.SkipAllHeaders();
            int req = r.UShort();
            // The transaction name and isolation level in the request are ignored, so a savepoint
            // is always named x; requests other than begin, commit, rollback and save just get an
            // empty DONE.
            string sql = req switch { 5 => "BEGIN TRANSACTION", 7 => "COMMIT TRANSACTION", 8 => "ROLLBACK TRANSACTION", 9 => "SAVE TRANSACTION x", _ => null };
            if (sql != null) session.ExecuteBatch(sql);
            else w.WriteDone(TdsWriter.Done, 0, 0, 0);
            ts.Flush();
        }
    }
}
