// Stands in for the FCARD DoNetDrive SDK's command model (DoNetDrive.Core.Command), the online
// access packet (DoNetDrive.Protocol.OnlineAccess), the Door8800 command base and request handler
// (DoNetDrive.Protocol.Door8800) and the transaction base (DoNetDrive.Protocol.Transaction).
// A packet is SN(16) password(4) info code(4) type index parameter, data length(4), data and a
// sum check, framed by 0x7E with 0x7E/0x7F escaped as 0x7F 0x01/0x7F 0x02. A command sends one
// packet and ends with the device's answer of the same info code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using DoNetDrive.Core;
using DoNetDrive.Core.Command;
using DoNetDrive.Core.Connector;
using DoNetDrive.Protocol.OnlineAccess;
using DoNetDrive.Protocol.Transaction;
using DotNetty.Buffers;

namespace DoNetDrive.Core.Command
{
    public interface INCommandDetail
    {
        INConnectorDetail Connector { get; }
        int Timeout { get; set; }
        int RestartCount { get; set; }
    }

    public interface INCommandResult
    {
    }

    public interface INCommand
    {
        INCommandDetail CommandDetail { get; }
        INCommandResult getResult();
    }

    public class CommandException : Exception
    {
        public CommandException(string message) : base(message)
        {
        }
    }
}

namespace DoNetDrive.Protocol.OnlineAccess
{
    /// <summary>Which device a command goes to: its channel, serial number and password.</summary>
    public class OnlineAccessCommandDetail : INCommandDetail
    {
        public OnlineAccessCommandDetail(INConnectorDetail connector, string sn, string password)
        {
            Connector = connector;
            SN = sn;
            Password = password;
            Timeout = 3000;
            RestartCount = 2;
        }

        public INConnectorDetail Connector { get; }
        public string SN;
        public string Password;
        public int Timeout { get; set; }
        public int RestartCount { get; set; }

        public byte[] SNByte
        {
            get
            {
                byte[] b = new byte[16];
                Encoding.ASCII.GetBytes(SN.PadRight(16).Substring(0, 16), 0, 16, b, 0);
                return b;
            }
        }

        public byte[] PasswordByte
        {
            get
            {
                string p = (Password ?? "").PadRight(8, 'F').Substring(0, 8);
                byte[] b = new byte[4];
                for (int i = 0; i < 4; i++)
                {
                    b[i] = Convert.ToByte(p.Substring(i * 2, 2), 16);
                }
                return b;
            }
        }
    }

    public class OnlineAccessPacket
    {
        private static int mCode = new Random().Next(0x10000000, 0x20000000);

        public string SN;
        public byte[] Password;
        public uint Code;
        public byte CmdType;
        public byte CmdIndex;
        public byte CmdPar;
        public IByteBuffer CmdData;

        public OnlineAccessPacket()
        {
            Code = (uint)Interlocked.Increment(ref mCode);
        }

        public int DataLen => CmdData == null ? 0 : CmdData.ReadableBytes;

        /// <summary>The framed bytes to send.</summary>
        public byte[] GetPacketData()
        {
            MemoryStream body = new MemoryStream();
            body.Write(Encoding.ASCII.GetBytes(SN.PadRight(16).Substring(0, 16)), 0, 16);
            body.Write(Password, 0, 4);
            WriteUInt(body, Code);
            body.WriteByte(CmdType);
            body.WriteByte(CmdIndex);
            body.WriteByte(CmdPar);
            WriteUInt(body, (uint)DataLen);
            if (DataLen > 0)
            {
                byte[] data = new byte[DataLen];
                CmdData.GetBytes(CmdData.ReaderIndex, data);
                body.Write(data, 0, data.Length);
            }
            byte check = 0;
            foreach (byte b in body.ToArray())
            {
                check += b;
            }
            body.WriteByte(check);

            MemoryStream frame = new MemoryStream();
            frame.WriteByte(0x7E);
            foreach (byte b in body.ToArray())
            {
                if (b == 0x7E || b == 0x7F)
                {
                    frame.WriteByte(0x7F);
                    frame.WriteByte(b == 0x7E ? (byte)0x01 : (byte)0x02);
                }
                else
                {
                    frame.WriteByte(b);
                }
            }
            frame.WriteByte(0x7E);
            return frame.ToArray();
        }

        /// <summary>Reads the unescaped bytes between two 0x7E marks; null when the check fails.</summary>
        public static OnlineAccessPacket Decode(byte[] body)
        {
            if (body.Length < 32)
            {
                return null;
            }
            byte check = 0;
            for (int i = 0; i < body.Length - 1; i++)
            {
                check += body[i];
            }
            if (check != body[body.Length - 1])
            {
                return null;
            }
            OnlineAccessPacket p = new OnlineAccessPacket();
            p.SN = Encoding.ASCII.GetString(body, 0, 16).TrimEnd('\0', ' ');
            p.Password = new byte[4];
            Array.Copy(body, 16, p.Password, 0, 4);
            p.Code = ReadUInt(body, 20);
            p.CmdType = body[24];
            p.CmdIndex = body[25];
            p.CmdPar = body[26];
            int len = (int)ReadUInt(body, 27);
            if (32 + len != body.Length)
            {
                return null;
            }
            p.CmdData = Unpooled.CopiedBuffer(body, 31, len);
            return p;
        }

        private static void WriteUInt(Stream s, uint v)
        {
            s.WriteByte((byte)(v >> 24));
            s.WriteByte((byte)(v >> 16));
            s.WriteByte((byte)(v >> 8));
            s.WriteByte((byte)v);
        }

        private static uint ReadUInt(byte[] b, int i)
        {
            return (uint)(b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3]);
        }
    }
}

namespace DoNetDrive.Protocol.Transaction
{
    /// <summary>A record a device keeps or reports (card read, door alarm ...).</summary>
    public abstract class AbstractTransaction
    {
        public int SerialNumber;
        public DateTime TransactionDate;
        public int TransactionType;
        public int TransactionCode;
    }
}

namespace DoNetDrive.Protocol.Door8800
{
    /// <summary>A command to one device: it builds its packet and reads the answer into its result.</summary>
    public abstract class Door8800Command : INCommand
    {
        protected INCommandResult _Result;

        protected Door8800Command(INCommandDetail cd)
        {
            CommandDetail = cd;
        }

        public INCommandDetail CommandDetail { get; }

        public INCommandResult getResult()
        {
            return _Result;
        }

        protected abstract byte CmdType { get; }
        protected abstract byte CmdIndex { get; }
        protected virtual byte CmdPar => 0;

        /// <summary>The command's data; none by default.</summary>
        protected virtual IByteBuffer GetCmdData()
        {
            return null;
        }

        /// <summary>Reads the device's answer.</summary>
        protected internal virtual void CommandNext(OnlineAccessPacket answer)
        {
        }

        internal OnlineAccessPacket CreatePacket()
        {
            OnlineAccessCommandDetail detail = (OnlineAccessCommandDetail)CommandDetail;
            return new OnlineAccessPacket
            {
                SN = detail.SN,
                Password = detail.PasswordByte,
                CmdType = CmdType,
                CmdIndex = CmdIndex,
                CmdPar = CmdPar,
                CmdData = GetCmdData()
            };
        }
    }

    /// <summary>What a device sent by itself: its serial number, the packet and the transaction made of it.</summary>
    public class Door8800Transaction : INData
    {
        public string SN;
        public byte CmdType;
        public byte CmdIndex;
        public AbstractTransaction EventData;
    }

    /// <summary>
    /// Handles the bytes a connected device sends: answers go to the waiting command, anything else
    /// is reported with the device's serial number; the factory turns a serial number, type and index
    /// into a transaction.
    /// </summary>
    public class Door8800RequestHandle : INRequestHandle
    {
        protected IByteBufferAllocator Allocator;
        protected Func<string, byte, byte, AbstractTransaction> TransactionFactory;
        private readonly List<byte> mFrame = new List<byte>();
        private bool mEscape;

        public Door8800RequestHandle(IByteBufferAllocator allocator, Func<string, byte, byte, AbstractTransaction> factory)
        {
            Allocator = allocator;
            TransactionFactory = factory;
        }

        public virtual void DisposeRequest(INConnector connector, IByteBuffer msg)
        {
            TCPServerClientConnector client = connector as TCPServerClientConnector;
            while (msg.IsReadable())
            {
                byte b = msg.ReadByte();
                if (b == 0x7E)
                {
                    if (mFrame.Count > 0)
                    {
                        OnlineAccessPacket packet = OnlineAccessPacket.Decode(mFrame.ToArray());
                        mFrame.Clear();
                        if (packet != null && client != null && !client.Answer(packet))
                        {
                            client.Report(new Door8800Transaction
                            {
                                SN = packet.SN,
                                CmdType = packet.CmdType,
                                CmdIndex = packet.CmdIndex,
                                EventData = TransactionFactory?.Invoke(packet.SN, packet.CmdType, packet.CmdIndex)
                            });
                        }
                    }
                    mEscape = false;
                }
                else if (b == 0x7F)
                {
                    mEscape = true;
                }
                else
                {
                    mFrame.Add(mEscape ? (b == 0x01 ? (byte)0x7E : (byte)0x7F) : b);
                    mEscape = false;
                }
            }
            msg.Release();
        }
    }
}
