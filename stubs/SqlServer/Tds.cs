// Part of the SQL Server stand-in: TDS packets, the tokens SQL Server answers with, and RPC parameter values.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>A result column: its name, T-SQL type and whether it may be NULL.</summary>
    public sealed class Column
    {
        public string Name;
        public SqlType Type;
        public bool Identity;
        public Column(string name, SqlType type) { Name = name ?? ""; Type = type; }
    }

    /// <summary>Reads whole TDS messages (all packets up to end-of-message) and writes the server's replies.</summary>
    public sealed class TdsStream
    {
        public const byte SqlBatch = 1, Rpc = 3, Reply = 4, Attention = 6, TransactionManager = 14, Login7 = 16, PreLogin = 18;
        readonly Stream s;
        public int PacketSize = 4096;
        public bool ResetConnection;
        readonly MemoryStream outBuf = new MemoryStream();
        byte outPacketId = 1;

        public TdsStream(Stream stream) { s = stream; }

        /// <summary>Reads one message; null when the client closed the connection.</summary>
        public byte[] ReadMessage(out byte type)
        {
            type = 0;
            var data = new MemoryStream();
            var header = new byte[8];
            ResetConnection = false;
            while (true)
            {
                if (!ReadFull(header, 8)) return null;
                type = header[0];
                if ((header[1] & 0x08) != 0 || (header[1] & 0x10) != 0) ResetConnection = true;
                int len = (header[2] << 8) | header[3];
                var body = new byte[len - 8];
                if (!ReadFull(body, body.Length)) return null;
                data.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0) break;
            }
            return data.ToArray();
        }

        bool ReadFull(byte[] buf, int n)
        {
            int off = 0;
            while (off < n)
            {
                int r = s.Read(buf, off, n - off);
                if (r <= 0) return false;
                off += r;
            }
            return true;
        }

        public BinaryWriter Out => outWriter ??= new BinaryWriter(outBuf, Encoding.Unicode);
        BinaryWriter outWriter;

        /// <summary>Sends what was written as one message of packets no larger than the negotiated size.</summary>
        public void Flush(byte type = Reply)
        {
            var data = outBuf.ToArray();
            outBuf.SetLength(0);
            int max = PacketSize - 8, off = 0;
            do
            {
                int n = Math.Min(max, data.Length - off);
                bool last = off + n >= data.Length;
                var p = new byte[n + 8];
                p[0] = type; p[1] = (byte)(last ? 1 : 0); p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8);
                // Bytes 4 and 5 of the header hold the SPID, and this stub always writes the same
                // fixed value there, while SQL Server sends the session's own id.
                p[4] = 0; p[5] = 0x33; p[6] = outPacketId++; p[7] = 0;
                Buffer.BlockCopy(data, off, p, 8, n);
                s.Write(p, 0, p.Length);
                off += n;
            } while (off < data.Length);
            s.Flush();
        }
    }

    /// <summary>Writes TDS tokens into the reply being built.</summary>
    public sealed class TdsWriter
    {
        public const byte ColMetadata = 0x81, Row = 0xD1, Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF, Error = 0xAA, Info = 0xAB,
            EnvChange = 0xE3, LoginAck = 0xAD, ReturnStatus = 0x79, ReturnValue = 0xAC, FeatureExtAck = 0xAE;
        public const ushort DoneFinal = 0, DoneMore = 1, DoneError = 2, DoneCount = 0x10, DoneAttn = 0x20, DoneSrvError = 0x100;
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS

        readonly TdsStream ts;
        BinaryWriter W => ts.Out;
        public string ServerName = "STANDIN";
        public Action<int, string> OnError;   // errors of a script run at start-up
        public TdsWriter(TdsStream ts) { this.ts = ts; }

        void BVarChar(string v) { v ??= ""; W.Write((byte)v.Length); W.Write(Encoding.Unicode.GetBytes(v)); }
        void UsVarChar(string v) { v ??= ""; W.Write((ushort)v.Length); W.Write(Encoding.Unicode.GetBytes(v)); }

        public void WriteEnvChange(byte type, string newValue, string oldValue)
        {
            var nv = Encoding.Unicode.GetBytes(newValue); var ov = Encoding.Unicode.GetBytes(oldValue ?? "");
            W.Write(EnvChange); W.Write((ushort)(3 + nv.Length + ov.Length)); W.Write(type);
            W.Write((byte)newValue.Length); W.Write(nv); W.Write((byte)(oldValue ?? "").Length); W.Write(ov);
        }

        public void WriteCollationChange()
        {
            W.Write(EnvChange); W.Write((ushort)(3 + Collation.Length)); W.Write((byte)7);
            W.Write((byte)Collation.Length); W.Write(Collation); W.Write((byte)0);
        }

        public void WriteLoginAck(uint tdsVersion)
        {
            string prog = "Microsoft SQL Server";
            W.Write(LoginAck); W.Write((ushort)(1 + 4 + 1 + prog.Length * 2 + 4)); W.Write((byte)1);
            W.Write((byte)(tdsVersion >> 24)); W.Write((byte)(tdsVersion >> 16)); W.Write((byte)(tdsVersion >> 8)); W.Write((byte)tdsVersion);
            BVarChar(prog);
            W.Write((byte)15); W.Write((byte)0); W.Write((byte)(4153 >> 8)); W.Write((byte)(4153 & 0xFF)); // 15.0.4153
        }

        public void WriteMessage(bool error, int number, int state, int cls, string text, string proc, int line)
        {
            if (error) OnError?.Invoke(number, text);
            var body = new MemoryStream(); var bw = new BinaryWriter(body);
            bw.Write(number); bw.Write((byte)state); bw.Write((byte)cls);
            bw.Write((ushort)text.Length); bw.Write(Encoding.Unicode.GetBytes(text));
            bw.Write((byte)ServerName.Length); bw.Write(Encoding.Unicode.GetBytes(ServerName));
            bw.Write((byte)(proc ?? "").Length); bw.Write(Encoding.Unicode.GetBytes(proc ?? ""));
            bw.Write(line);
            W.Write(error ? Error : Info); W.Write((ushort)body.Length); W.Write(body.ToArray());
        }

        public void WriteDone(byte token, ushort status, ushort curCmd, long count)
        {
            W.Write(token); W.Write(status); W.Write(curCmd); W.Write(count);
        }

        public void WriteReturnStatus(int value) { W.Write(ReturnStatus); W.Write(value); }

        public void WriteFeatureExtAck() { W.Write(FeatureExtAck); W.Write((byte)0xFF); }

        public void WriteColMetadata(IList<Column> cols)
        {
            W.Write(ColMetadata); W.Write((ushort)cols.Count);
            foreach (var c in cols)
            {
                W.Write(0u); // user type
                // Every column is flagged nullable and updatable whatever its definition, while
                // SQL Server sets these flags per column from the column's actual properties.
                W.Write((ushort)(0x0001 | 0x0008 | (c.Identity ? 0x10 : 0))); // nullable, updatable
                WriteTypeInfo(c.Type);
                BVarChar(c.Name);
            }
        }

        public void WriteRow(IList<Column> cols, object[] values)
        {
            W.Write(Row);
            for (int i = 0; i < cols.Count; i++) WriteValue(cols[i].Type, values[i]);
        }

        public void WriteReturnValue(int ordinal, string name, SqlType type, object value)
        {
            W.Write(ReturnValue); W.Write((ushort)ordinal); BVarChar(name); W.Write((byte)1);
            W.Write(0u); W.Write((ushort)0x0001);
            WriteTypeInfo(type);
            if (type.Length > 0 && value is string sv && sv.Length > type.Length) value = sv.Substring(0, type.Length);
            if (type.Length > 0 && value is byte[] bv && bv.Length > type.Length) value = bv.Take(type.Length).ToArray();
            WriteValue(type, value);
        }

        static int DecimalBytes(int p) => p <= 9 ? 5 : p <= 19 ? 9 : p <= 28 ? 13 : 17;

        void WriteTypeInfo(SqlType t)
        {
            switch (t.Name)
            {
                case "bit": W.Write((byte)0x68); W.Write((byte)1); break;
                case "tinyint": W.Write((byte)0x26); W.Write((byte)1); break;
                case "smallint": W.Write((byte)0x26); W.Write((byte)2); break;
                case "int": W.Write((byte)0x26); W.Write((byte)4); break;
                case "bigint": W.Write((byte)0x26); W.Write((byte)8); break;
                case "real": W.Write((byte)0x6D); W.Write((byte)4); break;
                case "float": W.Write((byte)0x6D); W.Write((byte)8); break;
                // smallmoney is described here as 8-byte MONEYN, the same as money, whereas SQL
                // Server describes a smallmoney column as MONEYN with length 4.
                case "money": case "smallmoney": W.Write((byte)0x6E); W.Write((byte)8); break;
                case "decimal": case "numeric":
                    W.Write((byte)0x6A); W.Write((byte)DecimalBytes(t.Precision)); W.Write((byte)t.Precision); W.Write((byte)t.Scale); break;
                // smalldatetime is described as 8-byte DATETIMEN, the same as datetime, whereas
                // SQL Server describes it as DATETIMEN with length 4.
                case "datetime": case "smalldatetime": W.Write((byte)0x6F); W.Write((byte)8); break;
                case "date": W.Write((byte)0x28); break;
                // The scale is always 7 here, while SQL Server sends the column's declared scale.
                case "time": W.Write((byte)0x29); W.Write((byte)7); break;
                // datetimeoffset is described as datetime2 (0x2A), with scale 7 and no offset
                // bytes, whereas SQL Server uses type 0x2B, the declared scale and a trailing
                // offset in minutes.
                case "datetime2": case "datetimeoffset": W.Write((byte)0x2A); W.Write((byte)7); break;
                case "uniqueidentifier": W.Write((byte)0x24); W.Write((byte)16); break;
                case "binary": case "varbinary": case "image": case "timestamp":
                    W.Write((byte)0xA5); W.Write((ushort)(t.Length < 0 || t.Length > 8000 || t.Name == "image" ? 0xFFFF : t.Length)); break;
                default:
                    // Every other type name falls through to nvarchar with the one fixed
                    // collation, so varchar, char and text columns also go out as UTF-16 nvarchar;
                    // SQL Server sends non-Unicode types with their own type codes and the
                    // column's collation.
                    W.Write((byte)0xE7); W.Write((ushort)(t.Length < 0 || t.Length > 4000 ? 0xFFFF : t.Length * 2)); W.Write(Collation); break;
            }
        }

        static readonly DateTime Base1900 = new DateTime(1900, 1, 1), Base0001 = new DateTime(1, 1, 1);

        void WriteValue(SqlType t, object v)
        {
            bool isNull = v == null || v is DBNull;
            switch (t.Name)
            {
                case "bit": case "tinyint": case "smallint": case "int": case "bigint":
                {
                    int n = t.Name switch { "bit" => 1, "tinyint" => 1, "smallint" => 2, "int" => 4, _ => 8 };
                    if (isNull) { W.Write((byte)0); return; }
                    long l = (long)SqlType.Convert(v, t.Name == "bit" ? SqlType.Bit : SqlType.BigInt);
                    W.Write((byte)n);
                    if (n == 1) W.Write((byte)l); else if (n == 2) W.Write((short)l); else if (n == 4) W.Write((int)l); else W.Write(l);
                    return;
                }
                case "real": case "float":
                    if (isNull) { W.Write((byte)0); return; }
                    double d = Convert.ToDouble(SqlType.Convert(v, SqlType.Float));
                    if (t.Name == "real") { W.Write((byte)4); W.Write((float)d); } else { W.Write((byte)8); W.Write(d); }
                    return;
                case "money": case "smallmoney":
                {
                    if (isNull) { W.Write((byte)0); return; }
                    long m = (long)Math.Round(Convert.ToDecimal(SqlType.Convert(v, SqlType.Float)) * 10000m);
                    W.Write((byte)8); W.Write((int)(m >> 32)); W.Write((uint)m);
                    return;
                }
                case "decimal": case "numeric":
                {
                    if (isNull) { W.Write((byte)0); return; }
                    var cv = SqlType.Convert(v, SqlType.Float);
                    decimal m = cv is long cl ? cl : (decimal)Convert.ToDouble(cv);
                    m = Math.Round(m, t.Scale, MidpointRounding.AwayFromZero);
                    var scaled = new System.Numerics.BigInteger(Math.Abs(m) * Pow10(t.Scale));
                    int len = DecimalBytes(t.Precision);
                    var mag = scaled.ToByteArray();
                    W.Write((byte)len); W.Write((byte)(m < 0 ? 0 : 1));
                    for (int i = 0; i < len - 1; i++) W.Write(i < mag.Length ? mag[i] : (byte)0);
                    return;
                }
                case "datetime": case "smalldatetime":
                {
                    if (isNull) { W.Write((byte)0); return; }
                    var dt = AsDate(v);
                    var days = (int)(dt.Date - Base1900).TotalDays;
                    uint ticks = (uint)Math.Round((dt - dt.Date).Ticks * 300.0 / TimeSpan.TicksPerSecond);
                    W.Write((byte)8); W.Write(days); W.Write(ticks);
                    return;
                }
                case "date":
                {
                    if (isNull) { W.Write((byte)0); return; }
                    int days = (int)(AsDate(v).Date - Base0001).TotalDays;
                    W.Write((byte)3); W.Write((byte)days); W.Write((byte)(days >> 8)); W.Write((byte)(days >> 16));
                    return;
                }
                case "time":
                {
                    if (isNull) { W.Write((byte)0); return; }
                    long units = AsDate(v).TimeOfDay.Ticks;
                    W.Write((byte)5); for (int i = 0; i < 5; i++) W.Write((byte)(units >> (8 * i)));
                    return;
                }
                case "datetime2": case "datetimeoffset":
                {
                    if (isNull) { W.Write((byte)0); return; }
                    var dt = AsDate(v);
                    long units = dt.TimeOfDay.Ticks; int days = (int)(dt.Date - Base0001).TotalDays;
                    W.Write((byte)8); for (int i = 0; i < 5; i++) W.Write((byte)(units >> (8 * i)));
                    W.Write((byte)days); W.Write((byte)(days >> 8)); W.Write((byte)(days >> 16));
                    return;
                }
                case "uniqueidentifier":
                    if (isNull) { W.Write((byte)0); return; }
                    W.Write((byte)16); W.Write((v is byte[] gb && gb.Length == 16 ? new Guid(gb) : Guid.Parse(v.ToString())).ToByteArray());
                    return;
                case "binary": case "varbinary": case "image": case "timestamp":
                {
                    bool plp = t.Length < 0 || t.Length > 8000 || t.Name == "image";
                    byte[] b = isNull ? null : v as byte[] ?? (byte[])SqlType.Convert(v, SqlType.VarBinaryMax);
                    if (plp) WritePlp(b); else if (b == null) W.Write((ushort)0xFFFF); else { W.Write((ushort)b.Length); W.Write(b); }
                    return;
                }
                default:
                {
                    bool plp = t.Length < 0 || t.Length > 4000;
                    string s = isNull ? null : v as string ?? SqlType.ToText(SqlType.Normalize(v));
                    byte[] b = s == null ? null : Encoding.Unicode.GetBytes(s);
                    if (plp) WritePlp(b); else if (b == null) W.Write((ushort)0xFFFF); else { W.Write((ushort)b.Length); W.Write(b); }
                    return;
                }
            }
        }

        static decimal Pow10(int n) { decimal r = 1; for (int i = 0; i < n; i++) r *= 10; return r; }

        static DateTime AsDate(object v) => v switch
        {
            DateTime d => d,
            string s => SqlType.ParseDateTime(s),
            _ => SqlType.ParseDateTime((string)SqlType.Convert(v, SqlType.DateTime))
        };

        void WritePlp(byte[] b)
        {
            if (b == null) { W.Write(ulong.MaxValue); return; }
            W.Write((ulong)b.Length);
            if (b.Length > 0) { W.Write((uint)b.Length); W.Write(b); }
            W.Write(0u);
        }
    }

    /// <summary>Reads the parts of a client's message: LOGIN7 fields, batch text, RPC calls and their typed parameter values.</summary>
    public sealed class TdsReader
    {
        readonly byte[] b;
        public int Pos;
        public TdsReader(byte[] data, int pos = 0) { b = data; Pos = pos; }
        public bool End => Pos >= b.Length;
        public byte Byte() => b[Pos++];
        public ushort UShort() { var v = BitConverter.ToUInt16(b, Pos); Pos += 2; return v; }
        public int Int() { var v = BitConverter.ToInt32(b, Pos); Pos += 4; return v; }
        public uint UInt() { var v = BitConverter.ToUInt32(b, Pos); Pos += 4; return v; }
        public long Long() { var v = BitConverter.ToInt64(b, Pos); Pos += 8; return v; }
        public byte[] Bytes(int n) { var r = new byte[n]; Buffer.BlockCopy(b, Pos, r, 0, n); Pos += n; return r; }
        public string Unicode(int chars) { var s = Encoding.Unicode.GetString(b, Pos, chars * 2); Pos += chars * 2; return s; }
        public string BVarChar() => Unicode(Byte());
        public string UsVarChar() => Unicode(UShort());

        public void SkipAllHeaders()
        {
            int total = BitConverter.ToInt32(b, Pos);
            // The headers are only skipped by their total length, so any transaction descriptor
            // they carry is ignored, while SQL Server reads it to bind the request to the client's
            // transaction.
            if (total >= 4 && Pos + total <= b.Length && total < 1000) Pos += total;
        }

        /// <summary>One RPC parameter: name, whether it is output, the client's type and the value.</summary>
        public sealed class Param
        {
            public string Name;
            public bool Output;
            public SqlType Type;
            public object Value;
        }

        public Param ReadParam()
        {
            var p = new Param { Name = BVarChar() };
            byte status = Byte();
            p.Output = (status & 1) != 0;
            ReadTypedValue(p);
            return p;
        }

        void ReadTypedValue(Param p)
        {
            byte type = Byte();
            switch (type)
            {
                case 0x30: p.Type = new SqlType("tinyint"); p.Value = (long)Byte(); return;
                case 0x34: p.Type = new SqlType("smallint"); p.Value = (long)(short)UShort(); return;
                case 0x38: p.Type = SqlType.Int; p.Value = (long)Int(); return;
                case 0x7F: p.Type = SqlType.BigInt; p.Value = Long(); return;
                case 0x32: p.Type = SqlType.Bit; p.Value = Byte() != 0 ? 1L : 0L; return;
                case 0x3E: p.Type = SqlType.Float; p.Value = BitConverter.ToDouble(Bytes(8), 0); return;
                case 0x3B: p.Type = new SqlType("real"); p.Value = (double)BitConverter.ToSingle(Bytes(4), 0); return;
                case 0x3D: p.Type = SqlType.DateTime; p.Value = ReadDateTime(8); return;
                case 0x3A: p.Type = SqlType.DateTime; p.Value = ReadDateTime(4); return;
                case 0x3C: p.Type = SqlType.Money; p.Value = ReadMoney(8); return;
                case 0x7A: p.Type = SqlType.Money; p.Value = ReadMoney(4); return;
                case 0x26:
                {
                    int max = Byte(); p.Type = max switch { 1 => new SqlType("tinyint"), 2 => new SqlType("smallint"), 4 => SqlType.Int, _ => SqlType.BigInt };
                    int n = Byte();
                    p.Value = n switch { 0 => DBNull.Value, 1 => (long)Byte(), 2 => (long)(short)UShort(), 4 => (long)Int(), _ => Long() };
                    return;
                }
                case 0x68: { Byte(); p.Type = SqlType.Bit; int n = Byte(); p.Value = n == 0 ? DBNull.Value : Byte() != 0 ? 1L : 0L; return; }
                case 0x6D:
                {
                    int max = Byte(); p.Type = max == 4 ? new SqlType("real") : SqlType.Float; int n = Byte();
                    p.Value = n == 0 ? DBNull.Value : n == 4 ? (double)BitConverter.ToSingle(Bytes(4), 0) : BitConverter.ToDouble(Bytes(8), 0);
                    return;
                }
                case 0x6E: { Byte(); p.Type = SqlType.Money; int n = Byte(); p.Value = n == 0 ? DBNull.Value : ReadMoney(n); return; }
                case 0x6F: { Byte(); p.Type = SqlType.DateTime; int n = Byte(); p.Value = n == 0 ? DBNull.Value : ReadDateTime(n); return; }
                case 0x6A: case 0x6C:
                {
                    Byte(); int prec = Byte(), scale = Byte();
                    p.Type = new SqlType("decimal", 0, prec == 0 ? 38 : prec, scale);
                    int n = Byte();
                    if (n == 0) { p.Value = DBNull.Value; return; }
                    bool pos = Byte() == 1;
                    var mag = Bytes(n - 1);
                    var big = new System.Numerics.BigInteger(mag.Concat(new byte[] { 0 }).ToArray());
                    decimal m = (decimal)big;
                    for (int i = 0; i < scale; i++) m /= 10;
                    p.Value = SqlType.Normalize(pos ? m : -m);
                    return;
                }
                case 0x24: { Byte(); p.Type = SqlType.Guid; int n = Byte(); p.Value = n == 0 ? DBNull.Value : new Guid(Bytes(16)).ToString().ToUpperInvariant(); return; }
                case 0x28: { p.Type = SqlType.Date; int n = Byte(); p.Value = n == 0 ? DBNull.Value : SqlType.DateValue(ReadDate(), SqlType.Date); return; }
                case 0x29:
                {
                    int scale = Byte(); p.Type = SqlType.Time; int n = Byte();
                    p.Value = n == 0 ? DBNull.Value : SqlType.DateValue(new DateTime(1900, 1, 1).AddTicks(ReadTime(n, scale)), SqlType.Time);
                    return;
                }
                case 0x2A: case 0x2B:
                {
                    int scale = Byte(); p.Type = new SqlType("datetime2", 0, 0, scale); int n = Byte();
                    if (n == 0) { p.Value = DBNull.Value; return; }
                    int tl = n - 3 - (type == 0x2B ? 2 : 0);
                    long ticks = ReadTime(tl, scale); var d = ReadDate();
                    // The offset is added to the stored time and then dropped, so the parameter
                    // becomes plain local date-time text, whereas SQL Server keeps a
                    // datetimeoffset value together with its offset.
                    if (type == 0x2B) { short off = (short)UShort(); d = d.AddMinutes(off); }
                    p.Value = SqlType.DateTimeText(d.AddTicks(ticks));
                    return;
                }
                case 0xE7: case 0xEF: case 0xA7: case 0xAF:
                {
                    int max = UShort(); Bytes(5);
                    bool unicode = type == 0xE7 || type == 0xEF;
                    string name = type switch { 0xE7 => "nvarchar", 0xEF => "nchar", 0xA7 => "varchar", _ => "char" };
                    p.Type = new SqlType(name, max == 0xFFFF ? -1 : unicode ? max / 2 : max);
                    byte[] data = max == 0xFFFF ? ReadPlp() : ReadUShortLen();
                    p.Value = data == null ? DBNull.Value : unicode ? Encoding.Unicode.GetString(data) : Encoding.Latin1.GetString(data);
                    return;
                }
                case 0xA5: case 0xAD:
                {
                    int max = UShort(); p.Type = new SqlType(type == 0xA5 ? "varbinary" : "binary", max == 0xFFFF ? -1 : max);
                    byte[] data = max == 0xFFFF ? ReadPlp() : ReadUShortLen();
                    p.Value = data == null ? DBNull.Value : data;
                    return;
                }
                case 0x63: case 0x23: case 0x22:
                {
                    Int(); if (type != 0x22) Bytes(5);
                    p.Type = type == 0x63 ? new SqlType("ntext") : type == 0x23 ? new SqlType("text") : new SqlType("image");
                    int n = Int();
                    if (n == -1) { p.Value = DBNull.Value; return; }
                    var data = Bytes(n);
                    p.Value = type == 0x63 ? Encoding.Unicode.GetString(data) : type == 0x23 ? Encoding.Latin1.GetString(data) : data;
                    return;
                }
                case 0xF1:
                {
                    if (Byte() == 1) { BVarChar(); BVarChar(); UsVarChar(); }
                    p.Type = new SqlType("xml");
                    var data = ReadPlp();
                    p.Value = data == null ? DBNull.Value : DecodeXml(data);
                    return;
                }
                default:
                    throw new TsqlError(8009, $"The incoming tabular data stream (TDS) remote procedure call (RPC) protocol stream is incorrect. Parameter \"{p.Name}\": data type 0x{type:X2} is unknown.");
            }
        }

        static string DecodeXml(byte[] data) =>
            data.Length >= 2 && data[0] == 0xFF && data[1] == 0xFE ? Encoding.Unicode.GetString(data, 2, data.Length - 2) : Encoding.Unicode.GetString(data);

        byte[] ReadUShortLen() { int n = UShort(); return n == 0xFFFF ? null : Bytes(n); }

        byte[] ReadPlp()
        {
            ulong total = (ulong)Long();
            if (total == ulong.MaxValue) return null;
            var ms = new MemoryStream();
            while (true)
            {
                int n = Int();
                if (n == 0) break;
                ms.Write(Bytes(n), 0, n);
            }
            return ms.ToArray();
        }

        object ReadDateTime(int n)
        {
            if (n == 4) { int days4 = UShort(); int mins = UShort(); return SqlType.DateTimeText(new DateTime(1900, 1, 1).AddDays(days4).AddMinutes(mins)); }
            int days = Int(); uint ticks = UInt();
            return SqlType.DateTimeText(new DateTime(1900, 1, 1).AddDays(days).AddTicks((long)Math.Round(ticks * (TimeSpan.TicksPerSecond / 300.0) / TimeSpan.TicksPerMillisecond) * TimeSpan.TicksPerMillisecond));
        }

        object ReadMoney(int n)
        {
            long v = n == 4 ? Int() : ((long)Int() << 32) | UInt();
            return SqlType.Normalize(v / 10000m);
        }

        DateTime ReadDate() { int d = Byte() | (Byte() << 8) | (Byte() << 16); return new DateTime(1, 1, 1).AddDays(d); }

        long ReadTime(int n, int scale)
        {
            long v = 0;
            for (int i = 0; i < n; i++) v |= (long)Byte() << (8 * i);
            for (int i = scale; i < 7; i++) v *= 10;
            return v;
        }
    }
}
