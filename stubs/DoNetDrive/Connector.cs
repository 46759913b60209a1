// Stands in for the FCARD DoNetDrive SDK's connector types (DoNetDrive.Core.Connector and
// DoNetDrive.Core.Connector.TCPServer.*): the addresses and channels of device links.
using System;
using DotNetty.Buffers;

namespace DoNetDrive.Core.Connector
{
    /// <summary>An address and port of one end of a link.</summary>
    public class IPDetail
    {
        public string Addr;
        public int Port;

        public IPDetail(string addr, int port)
        {
            Addr = addr;
            Port = port;
        }

        public override string ToString()
        {
            return Addr + ":" + Port;
        }
    }

    /// <summary>Describes a channel to a device; the key names the channel.</summary>
    public interface INConnectorDetail : ICloneable
    {
        string GetKey();
    }

    public abstract class AbstractConnectorDetail : INConnectorDetail
    {
        public abstract string GetKey();

        public virtual object Clone()
        {
            return MemberwiseClone();
        }
    }

    /// <summary>Takes what a device sends on a channel.</summary>
    public interface INRequestHandle
    {
        void DisposeRequest(INConnector connector, IByteBuffer msg);
    }

    /// <summary>An open channel to a device.</summary>
    public interface INConnector
    {
        INConnectorDetail GetConnectorDetail();

        bool IsActivity { get; }

        void SetRequestHandle(INRequestHandle handle);

        void Close();
    }
}

namespace DoNetDrive.Core.Connector.TCPServer
{
    /// <summary>The local TCP server the devices connect to.</summary>
    public class TCPServerDetail : AbstractConnectorDetail
    {
        public string LocalAddr;
        public int LocalPort;

        public TCPServerDetail(string localAddr, int localPort)
        {
            LocalAddr = localAddr;
            LocalPort = localPort;
        }

        public override string GetKey()
        {
            return "TCPServer:" + LocalAddr + ":" + LocalPort;
        }
    }
}

namespace DoNetDrive.Core.Connector.TCPServer.Client
{
    /// <summary>A client channel accepted by the local TCP server, found by its key.</summary>
    public class TCPServerClientDetail : AbstractConnectorDetail
    {
        public readonly string Key;
        public readonly IPDetail Remote;
        public readonly IPDetail Local;
        public readonly long ClientID;

        public TCPServerClientDetail(string sKey, IPDetail remote, IPDetail local, long iClientID)
        {
            Key = sKey;
            Remote = remote;
            Local = local;
            ClientID = iClientID;
        }

        public override string GetKey()
        {
            return Key;
        }
    }
}
