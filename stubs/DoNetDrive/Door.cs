// Stands in for the FCARD DoNetDrive SDK's Door8800 clock, time group and door commands
// (DoNetDrive.Protocol.Door8800.Time, .TimeGroup, .Door.Remote).
using System;
using System.Collections.Generic;
using DoNetDrive.Core.Command;
using DoNetDrive.Protocol.OnlineAccess;
using DotNetty.Buffers;

namespace DoNetDrive.Protocol.Door8800.Time
{
    /// <summary>Sets the device clock to this computer's time.</summary>
    public class WriteTime : Door8800Command
    {
        public WriteTime(INCommandDetail cd) : base(cd) { }

        protected override byte CmdType => 0x02;
        protected override byte CmdIndex => 0x02;

        protected override IByteBuffer GetCmdData()
        {
            DateTime now = DateTime.Now;
            int[] v = { now.Second, now.Minute, now.Hour, (int)now.DayOfWeek == 0 ? 7 : (int)now.DayOfWeek, now.Day, now.Month, now.Year % 100 };
            IByteBuffer buf = Unpooled.Buffer();
            foreach (int i in v)
            {
                buf.WriteByte(i / 10 << 4 | i % 10);
            }
            return buf;
        }
    }
}

namespace DoNetDrive.Protocol.Door8800.TimeGroup
{
    /// <summary>
    /// An opening time group: for each day of the week (Monday first) eight segments "HH:mm-HH:mm".
    /// On the wire: the index, then per segment BCD hh mm hh mm.
    /// </summary>
    public class WeekTimeGroup
    {
        public int Index;
        public string[][] Days;

        public WeekTimeGroup(int index)
        {
            Index = index;
            Days = new string[7][];
            for (int d = 0; d < 7; d++)
            {
                Days[d] = new string[8];
                for (int s = 0; s < 8; s++)
                {
                    Days[d][s] = "00:00-00:00";
                }
            }
        }

        internal void SetBytes(IByteBuffer data)
        {
            Index = data.ReadByte();
            for (int d = 0; d < 7; d++)
            {
                for (int s = 0; s < 8; s++)
                {
                    int[] v = new int[4];
                    for (int i = 0; i < 4; i++)
                    {
                        byte b = data.ReadByte();
                        v[i] = (b >> 4) * 10 + (b & 0x0F);
                    }
                    Days[d][s] = string.Format("{0:00}:{1:00}-{2:00}:{3:00}", v[0], v[1], v[2], v[3]);
                }
            }
        }

        internal void GetBytes(IByteBuffer data)
        {
            data.WriteByte(Index);
            for (int d = 0; d < 7; d++)
            {
                for (int s = 0; s < 8; s++)
                {
                    foreach (string part in Days[d][s].Replace("-", ":").Split(':'))
                    {
                        int i = int.Parse(part);
                        data.WriteByte(i / 10 << 4 | i % 10);
                    }
                }
            }
        }
    }

    public class ReadTimeGroup_Result : INCommandResult
    {
        public List<WeekTimeGroup> ListWeekTimeGroup = new List<WeekTimeGroup>();
    }

    /// <summary>Reads the time groups kept on the device.</summary>
    public class ReadTimeGroup : Door8800Command
    {
        public ReadTimeGroup(INCommandDetail cd) : base(cd) { }

        protected override byte CmdType => 0x06;
        protected override byte CmdIndex => 0x02;

        protected internal override void CommandNext(OnlineAccessPacket answer)
        {
            ReadTimeGroup_Result rst = new ReadTimeGroup_Result();
            int count = answer.CmdData.ReadInt();
            for (int i = 0; i < count; i++)
            {
                WeekTimeGroup g = new WeekTimeGroup(0);
                g.SetBytes(answer.CmdData);
                rst.ListWeekTimeGroup.Add(g);
            }
            _Result = rst;
        }
    }

    public class AddTimeGroup_Parameter
    {
        public List<WeekTimeGroup> ListWeekTimeGroup;

        public AddTimeGroup_Parameter(List<WeekTimeGroup> list)
        {
            ListWeekTimeGroup = list;
        }
    }

    /// <summary>Writes time groups, each under its index.</summary>
    public class AddTimeGroup : Door8800Command
    {
        private readonly AddTimeGroup_Parameter mPar;

        public AddTimeGroup(INCommandDetail cd, AddTimeGroup_Parameter par) : base(cd) { mPar = par; }

        protected override byte CmdType => 0x06;
        protected override byte CmdIndex => 0x03;

        protected override IByteBuffer GetCmdData()
        {
            IByteBuffer buf = Unpooled.Buffer();
            buf.WriteInt(mPar.ListWeekTimeGroup.Count);
            foreach (WeekTimeGroup g in mPar.ListWeekTimeGroup)
            {
                g.GetBytes(buf);
            }
            return buf;
        }
    }

    /// <summary>Removes every time group from the device.</summary>
    public class ClearTimeGroup : Door8800Command
    {
        public ClearTimeGroup(INCommandDetail cd) : base(cd) { }

        protected override byte CmdType => 0x06;
        protected override byte CmdIndex => 0x01;
    }
}

namespace DoNetDrive.Protocol.Door8800.Door.Remote
{
    /// <summary>Opens door 1 once, as the exit button does.</summary>
    public class OpenDoor : Door8800Command
    {
        public OpenDoor(INCommandDetail cd) : base(cd) { }

        protected override byte CmdType => 0x03;
        protected override byte CmdIndex => 0x03;

        protected override IByteBuffer GetCmdData()
        {
            IByteBuffer buf = Unpooled.Buffer();
            buf.WriteByte(1);
            return buf;
        }
    }
}
