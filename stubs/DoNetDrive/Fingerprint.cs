// Stands in for the FCARD DoNetDrive SDK's fingerprint/face terminal commands
// (DoNetDrive.Protocol.Fingerprint.*): persons, feature codes (photo, fingerprint, face) and the
// record database. Each sends one packet; a list in an answer is a 4-byte count and its items.
using System;
using System.Collections.Generic;
using System.Text;
using DoNetDrive.Core.Command;
using DoNetDrive.Protocol.Door8800;
using DoNetDrive.Protocol.OnlineAccess;
using DotNetty.Buffers;

namespace DoNetDrive.Protocol.Fingerprint.Data
{
    /// <summary>A person registered on a terminal: 161 bytes on the wire.</summary>
    public class Person
    {
        public static Encoding StringEncoding = Encoding.BigEndianUnicode;
        public uint UserCode;
        public ulong CardData;
        public string Password = "FFFFFFFF";
        public DateTime Expiry = new DateTime(2089, 12, 31, 23, 59, 0);
        public int TimeGroup = 1;
        public ushort OpenTimes = 65535;
        /// <summary>0 normal user, 1 administrator.</summary>
        public int Identity;
        /// <summary>0 normal card, 1 normally open.</summary>
        public int CardType;
        /// <summary>0 normal, 1 lost, 2 blacklisted, 3 deleted.</summary>
        public int CardStatus;
        public int EnterStatus;
        public string PName = "";
        public string PCode = "";
        public string Dept = "";
        public string Job = "";
        public byte[] Holiday = { 255, 255, 255, 255 };
        public DateTime RecordTime;
        public bool IsFaceFeatureCode;
        public int FingerprintFeatureCodeCout;

        public void SetBytes(IByteBuffer data)
        {
            UserCode = (uint)data.ReadInt();
            CardData = (ulong)data.ReadLong();
            byte[] pwd = new byte[4];
            data.ReadBytes(pwd);
            Password = BitConverter.ToString(pwd).Replace("-", "");
            Expiry = Bcd.ReadDate(data, 5);
            TimeGroup = data.ReadByte();
            OpenTimes = data.ReadUnsignedShort();
            Identity = data.ReadByte();
            CardType = data.ReadByte();
            CardStatus = data.ReadByte();
            PName = ReadString(data);
            PCode = ReadString(data);
            Dept = ReadString(data);
            Job = ReadString(data);
            Holiday = new byte[4];
            data.ReadBytes(Holiday);
            EnterStatus = data.ReadByte();
            RecordTime = Bcd.ReadDate(data, 6);
            IsFaceFeatureCode = data.ReadBoolean();
            FingerprintFeatureCodeCout = data.ReadUnsignedShort();
        }

        public void GetBytes(IByteBuffer data)
        {
            data.WriteInt((int)UserCode);
            data.WriteLong((long)CardData);
            string pwd = (Password ?? "").PadRight(8, 'F').Substring(0, 8);
            for (int i = 0; i < 4; i++)
            {
                data.WriteByte(Convert.ToByte(pwd.Substring(i * 2, 2), 16));
            }
            Bcd.WriteDate(data, Expiry, 5);
            data.WriteByte(TimeGroup);
            data.WriteUnsignedShort(OpenTimes);
            data.WriteByte(Identity);
            data.WriteByte(CardType);
            data.WriteByte(CardStatus);
            WriteString(data, PName);
            WriteString(data, PCode);
            WriteString(data, Dept);
            WriteString(data, Job);
            data.WriteBytes(Holiday, 0, 4);
            data.WriteByte(EnterStatus);
            data.WriteZero(6);
            data.WriteBoolean(IsFaceFeatureCode);
            data.WriteShort(FingerprintFeatureCodeCout);
        }

        private static string ReadString(IByteBuffer data)
        {
            byte[] b = new byte[30];
            data.ReadBytes(b);
            return StringEncoding.GetString(b).TrimEnd('\0');
        }

        private static void WriteString(IByteBuffer data, string value)
        {
            byte[] b = new byte[30];
            byte[] s = StringEncoding.GetBytes(value ?? "");
            Array.Copy(s, b, Math.Min(30, s.Length));
            data.WriteBytes(b);
        }
    }

    /// <summary>Dates as BCD bytes: yy MM dd hh mm (ss).</summary>
    internal static class Bcd
    {
        public static DateTime ReadDate(IByteBuffer data, int len)
        {
            int[] v = new int[6];
            for (int i = 0; i < len; i++)
            {
                byte b = data.ReadByte();
                v[i] = (b >> 4) * 10 + (b & 0x0F);
            }
            try
            {
                return new DateTime(2000 + v[0], v[1], v[2], v[3], v[4], v[5]);
            }
            catch (ArgumentException)
            {
                return DateTime.MinValue;
            }
        }

        public static void WriteDate(IByteBuffer data, DateTime d, int len)
        {
            int[] v = { d.Year % 100, d.Month, d.Day, d.Hour, d.Minute, d.Second };
            for (int i = 0; i < len; i++)
            {
                data.WriteByte(v[i] / 10 << 4 | v[i] % 10);
            }
        }
    }
}

namespace DoNetDrive.Protocol.Fingerprint.Data.Transaction
{
    /// <summary>A card, face or fingerprint verification kept by the terminal.</summary>
    public class CardTransaction : DoNetDrive.Protocol.Transaction.AbstractTransaction
    {
        public uint UserCode;
        /// <summary>1 in, 2 out.</summary>
        public int Accesstype;

        public void SetBytes(IByteBuffer data)
        {
            SerialNumber = data.ReadInt();
            UserCode = (uint)data.ReadInt();
            TransactionDate = DoNetDrive.Protocol.Fingerprint.Data.Bcd.ReadDate(data, 6);
            Accesstype = data.ReadByte();
            TransactionCode = data.ReadByte();
            TransactionType = 1;
        }
    }
}

namespace DoNetDrive.Protocol.Fingerprint.Person
{
    using DoNetDrive.Protocol.Fingerprint.Data;

    public class ReadPersonDataBase_Result : INCommandResult
    {
        public List<Data.Person> PersonList = new List<Data.Person>();
    }

    /// <summary>Reads every person registered on the terminal.</summary>
    public class ReadPersonDataBase : Door8800Command
    {
        public ReadPersonDataBase(INCommandDetail cd) : base(cd) { }

        protected override byte CmdType => 0x07;
        protected override byte CmdIndex => 0x01;

        protected internal override void CommandNext(OnlineAccessPacket answer)
        {
            ReadPersonDataBase_Result rst = new ReadPersonDataBase_Result();
            int count = answer.CmdData.ReadInt();
            for (int i = 0; i < count; i++)
            {
                Data.Person p = new Data.Person();
                p.SetBytes(answer.CmdData);
                rst.PersonList.Add(p);
            }
            _Result = rst;
        }
    }

    public class AddPerson_Parameter
    {
        public List<Data.Person> PersonList;

        public AddPerson_Parameter(List<Data.Person> list)
        {
            PersonList = list;
        }
    }

    /// <summary>Writes persons; one already registered under the user code is replaced.</summary>
    public class AddPerson : Door8800Command
    {
        private readonly AddPerson_Parameter mPar;

        public AddPerson(INCommandDetail cd, AddPerson_Parameter par) : base(cd) { mPar = par; }

        protected override byte CmdType => 0x07;
        protected override byte CmdIndex => 0x04;

        protected override IByteBuffer GetCmdData()
        {
            IByteBuffer buf = Unpooled.Buffer();
            buf.WriteByte(mPar.PersonList.Count);
            foreach (Data.Person p in mPar.PersonList)
            {
                p.GetBytes(buf);
            }
            return buf;
        }
    }

    public class DeletePerson_Parameter
    {
        public List<uint> UserCodeList;

        public DeletePerson_Parameter(List<uint> list)
        {
            UserCodeList = list;
        }
    }

    /// <summary>Removes persons, with their cards and feature codes, by user code.</summary>
    public class DeletePerson : Door8800Command
    {
        private readonly DeletePerson_Parameter mPar;

        public DeletePerson(INCommandDetail cd, DeletePerson_Parameter par) : base(cd) { mPar = par; }

        protected override byte CmdType => 0x07;
        protected override byte CmdIndex => 0x05;

        protected override IByteBuffer GetCmdData()
        {
            IByteBuffer buf = Unpooled.Buffer();
            buf.WriteInt(mPar.UserCodeList.Count);
            foreach (uint code in mPar.UserCodeList)
            {
                buf.WriteInt((int)code);
            }
            return buf;
        }
    }
}

namespace DoNetDrive.Protocol.Fingerprint.AdditionalData
{
    /// <summary>Feature code kinds: 1 photo, 2 fingerprint, 3 face.</summary>
    public class WriteFeatureCode_Parameter
    {
        public uint UserCode;
        public int Type;
        public int SerialNumber;
        public byte[] FileDatas;

        public WriteFeatureCode_Parameter(uint userCode, int type, int serialNumber, byte[] datas)
        {
            UserCode = userCode;
            Type = type;
            SerialNumber = serialNumber;
            FileDatas = datas;
        }
    }

    /// <summary>Writes a person's photo, fingerprint or face feature code.</summary>
    public class WriteFeatureCode : Door8800Command
    {
        private readonly WriteFeatureCode_Parameter mPar;

        public WriteFeatureCode(INCommandDetail cd, WriteFeatureCode_Parameter par) : base(cd) { mPar = par; }

        protected override byte CmdType => 0x0B;
        protected override byte CmdIndex => 0x01;

        protected override IByteBuffer GetCmdData()
        {
            IByteBuffer buf = Unpooled.Buffer();
            buf.WriteInt((int)mPar.UserCode);
            buf.WriteByte(mPar.Type);
            buf.WriteByte(mPar.SerialNumber);
            buf.WriteBytes(mPar.FileDatas);
            return buf;
        }
    }

    public class ReadFeatureCode_Parameter
    {
        public uint UserCode;
        public int Type;
        public int SerialNumber;

        public ReadFeatureCode_Parameter(uint userCode, int type, int serialNumber)
        {
            UserCode = userCode;
            Type = type;
            SerialNumber = serialNumber;
        }
    }

    public class ReadFeatureCode_Result : INCommandResult
    {
        public uint UserCode;
        public int FileType;
        public byte[] FileDatas;
        public bool Result;
    }

    /// <summary>Reads a person's photo, fingerprint or face feature code.</summary>
    public class ReadFeatureCode : Door8800Command
    {
        private readonly ReadFeatureCode_Parameter mPar;

        public ReadFeatureCode(INCommandDetail cd, ReadFeatureCode_Parameter par) : base(cd) { mPar = par; }

        protected override byte CmdType => 0x0B;
        protected override byte CmdIndex => 0x05;

        protected override IByteBuffer GetCmdData()
        {
            IByteBuffer buf = Unpooled.Buffer();
            buf.WriteInt((int)mPar.UserCode);
            buf.WriteByte(mPar.Type);
            buf.WriteByte(mPar.SerialNumber);
            return buf;
        }

        protected internal override void CommandNext(OnlineAccessPacket answer)
        {
            ReadFeatureCode_Result rst = new ReadFeatureCode_Result();
            rst.UserCode = (uint)answer.CmdData.ReadInt();
            rst.FileType = answer.CmdData.ReadByte();
            answer.CmdData.ReadByte();
            rst.FileDatas = new byte[answer.CmdData.ReadableBytes];
            answer.CmdData.ReadBytes(rst.FileDatas);
            rst.Result = rst.FileDatas.Length > 0;
            _Result = rst;
        }
    }
}

namespace DoNetDrive.Protocol.Fingerprint.Transaction
{
    using DoNetDrive.Protocol.Fingerprint.Data.Transaction;

    public enum e_TransactionDatabaseType
    {
        OnCardTransaction = 1,
        OnDoorSensorTransaction = 2,
        OnSystemTransaction = 3
    }

    public class ReadTransactionDatabase_Parameter
    {
        public e_TransactionDatabaseType DatabaseType;
        public int Quantity;

        public ReadTransactionDatabase_Parameter(e_TransactionDatabaseType type, int quantity)
        {
            DatabaseType = type;
            Quantity = quantity;
        }
    }

    public class ReadTransactionDatabase_Result : INCommandResult
    {
        public List<CardTransaction> TransactionList = new List<CardTransaction>();
    }

    /// <summary>Reads the records not read yet and moves the read index past them.</summary>
    public class ReadTransactionDatabase : Door8800Command
    {
        protected readonly ReadTransactionDatabase_Parameter mPar;

        public ReadTransactionDatabase(INCommandDetail cd, ReadTransactionDatabase_Parameter par) : base(cd) { mPar = par; }

        protected override byte CmdType => 0x08;
        protected override byte CmdIndex => 0x06;

        protected override IByteBuffer GetCmdData()
        {
            IByteBuffer buf = Unpooled.Buffer();
            buf.WriteByte((int)mPar.DatabaseType);
            buf.WriteInt(mPar.Quantity);
            return buf;
        }

        protected internal override void CommandNext(OnlineAccessPacket answer)
        {
            ReadTransactionDatabase_Result rst = new ReadTransactionDatabase_Result();
            int count = answer.CmdData.ReadInt();
            for (int i = 0; i < count; i++)
            {
                CardTransaction t = new CardTransaction();
                t.SetBytes(answer.CmdData);
                rst.TransactionList.Add(t);
            }
            _Result = rst;
        }
    }

    public class ReadTransactionDatabaseByIndex_Parameter : ReadTransactionDatabase_Parameter
    {
        public int ReadIndex;

        public ReadTransactionDatabaseByIndex_Parameter(e_TransactionDatabaseType type, int readIndex, int quantity) : base(type, quantity)
        {
            ReadIndex = readIndex;
        }
    }

    /// <summary>Reads records from a given index, read or not, leaving the read index as it is.</summary>
    public class ReadTransactionDatabaseByIndex : ReadTransactionDatabase
    {
        public ReadTransactionDatabaseByIndex(INCommandDetail cd, ReadTransactionDatabaseByIndex_Parameter par) : base(cd, par) { }

        protected override byte CmdIndex => 0x05;

        protected override IByteBuffer GetCmdData()
        {
            IByteBuffer buf = Unpooled.Buffer();
            buf.WriteByte((int)mPar.DatabaseType);
            buf.WriteInt(((ReadTransactionDatabaseByIndex_Parameter)mPar).ReadIndex);
            buf.WriteInt(mPar.Quantity);
            return buf;
        }
    }

    public class WriteTransactionDatabaseReadIndex_Parameter
    {
        public e_TransactionDatabaseType DatabaseType;
        public int ReadIndex;

        public WriteTransactionDatabaseReadIndex_Parameter(e_TransactionDatabaseType type, int readIndex)
        {
            DatabaseType = type;
            ReadIndex = readIndex;
        }
    }

    /// <summary>Sets where the next read of new records starts.</summary>
    public class WriteTransactionDatabaseReadIndex : Door8800Command
    {
        private readonly WriteTransactionDatabaseReadIndex_Parameter mPar;

        public WriteTransactionDatabaseReadIndex(INCommandDetail cd, WriteTransactionDatabaseReadIndex_Parameter par) : base(cd) { mPar = par; }

        protected override byte CmdType => 0x08;
        protected override byte CmdIndex => 0x03;

        protected override IByteBuffer GetCmdData()
        {
            IByteBuffer buf = Unpooled.Buffer();
            buf.WriteByte((int)mPar.DatabaseType);
            buf.WriteInt(mPar.ReadIndex);
            return buf;
        }
    }
}
