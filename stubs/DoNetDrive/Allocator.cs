// Stands in for the FCARD DoNetDrive SDK's ConnectorAllocator (DoNetDrive.Core): the TCP server the
// devices dial into, their channels, and the commands sent over them. A command to a device whose
// channel is not open fails at once as offline; one that gets no answer fails with a timeout.
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using DoNetDrive.Core.Command;
using DoNetDrive.Core.Connector;
using DoNetDrive.Core.Connector.TCPServer;
using DoNetDrive.Core.Connector.TCPServer.Client;
using DoNetDrive.Protocol.Door8800;
using DoNetDrive.Protocol.OnlineAccess;
using DotNetty.Buffers;

namespace DoNetDrive.Core
{
    public delegate void ClientStatusHandler(ConnectorAllocator sender, INConnectorDetail connector);

    public delegate void TransactionMessageHandler(INConnectorDetail connector, INData eventData);

    /// <summary>Something a device reported.</summary>
    public interface INData
    {
    }

    public class ConnectorAllocator
    {
        private static readonly ConnectorAllocator mDefault = new ConnectorAllocator();
        private readonly ConcurrentDictionary<string, TCPServerClientConnector> mClients = new ConcurrentDictionary<string, TCPServerClientConnector>();
        private long mClientID;

        public event ClientStatusHandler ClientOnline;
        public event ClientStatusHandler ClientOffline;
        public event TransactionMessageHandler TransactionMessage;

        public static ConnectorAllocator GetAllocator()
        {
            return mDefault;
        }

        /// <summary>Starts listening for devices; each one that connects becomes a client channel.</summary>
        public Task OpenConnectorAsync(TCPServerDetail detail)
        {
            IPAddress addr = string.IsNullOrEmpty(detail.LocalAddr) || detail.LocalAddr == "any" ? IPAddress.Any : IPAddress.Parse(detail.LocalAddr);
            TcpListener listener = new TcpListener(addr, detail.LocalPort);
            listener.Start();
            Task.Run(async () =>
            {
                while (true)
                {
                    TcpClient client = await listener.AcceptTcpClientAsync();
                    long id = Interlocked.Increment(ref mClientID);
                    IPEndPoint remote = (IPEndPoint)client.Client.RemoteEndPoint;
                    IPEndPoint local = (IPEndPoint)client.Client.LocalEndPoint;
                    TCPServerClientDetail clientDetail = new TCPServerClientDetail(detail.GetKey() + "_Client:" + id,
                        new IPDetail(remote.Address.ToString(), remote.Port), new IPDetail(local.Address.ToString(), local.Port), id);
                    TCPServerClientConnector connector = new TCPServerClientConnector(this, client, clientDetail);
                    mClients[clientDetail.Key] = connector;
                    ClientOnline?.Invoke(this, clientDetail);
                    connector.Start();
                }
            });
            return Task.CompletedTask;
        }

        public INConnector GetConnector(INConnectorDetail detail)
        {
            TCPServerClientConnector connector;
            mClients.TryGetValue(detail.GetKey(), out connector);
            return connector;
        }

        /// <summary>Sends the command on its channel and completes when the device answers.</summary>
        public Task AddCommandAsync(INCommand cmd)
        {
            TCPServerClientConnector connector;
            if (!mClients.TryGetValue(cmd.CommandDetail.Connector.GetKey(), out connector) || !connector.IsActivity)
            {
                TaskCompletionSource<bool> offline = new TaskCompletionSource<bool>();
                offline.SetException(new CommandException("Device not connected (offline): " + cmd.CommandDetail.Connector.GetKey()));
                return offline.Task;
            }
            return connector.RunCommand((Door8800Command)cmd);
        }

        internal void Closed(TCPServerClientConnector connector)
        {
            TCPServerClientConnector removed;
            if (mClients.TryRemove(connector.GetConnectorDetail().GetKey(), out removed))
            {
                ClientOffline?.Invoke(this, connector.GetConnectorDetail());
            }
        }

        internal void RaiseTransaction(INConnectorDetail connector, INData data)
        {
            TransactionMessage?.Invoke(connector, data);
        }
    }

    /// <summary>The channel of one device connected to the TCP server.</summary>
    internal class TCPServerClientConnector : INConnector
    {
        private readonly ConnectorAllocator mAllocator;
        private readonly TcpClient mClient;
        private readonly TCPServerClientDetail mDetail;
        private readonly ConcurrentDictionary<uint, TaskCompletionSource<OnlineAccessPacket>> mWaiting = new ConcurrentDictionary<uint, TaskCompletionSource<OnlineAccessPacket>>();
        private readonly SemaphoreSlim mSendLock = new SemaphoreSlim(1, 1);
        private INRequestHandle mHandle;
        private bool mActivity = true;

        public TCPServerClientConnector(ConnectorAllocator allocator, TcpClient client, TCPServerClientDetail detail)
        {
            mAllocator = allocator;
            mClient = client;
            mDetail = detail;
            mHandle = new Door8800RequestHandle(UnpooledByteBufferAllocator.Default, null);
        }

        public bool IsActivity => mActivity;

        public INConnectorDetail GetConnectorDetail()
        {
            return mDetail;
        }

        public void SetRequestHandle(INRequestHandle handle)
        {
            mHandle = handle;
        }

        public void Close()
        {
            mActivity = false;
            mClient.Close();
            mAllocator.Closed(this);
        }

        public void Start()
        {
            Task.Run(async () =>
            {
                byte[] buf = new byte[4096];
                try
                {
                    NetworkStream stream = mClient.GetStream();
                    while (true)
                    {
                        int n = await stream.ReadAsync(buf, 0, buf.Length);
                        if (n <= 0)
                        {
                            break;
                        }
                        mHandle.DisposeRequest(this, Unpooled.CopiedBuffer(buf, 0, n));
                    }
                }
                catch (Exception)
                {
                }
                Close();
            });
        }

        /// <summary>A frame the request handle decoded: an answer goes to the command waiting for it.</summary>
        internal bool Answer(OnlineAccessPacket packet)
        {
            TaskCompletionSource<OnlineAccessPacket> waiting;
            if (mWaiting.TryRemove(packet.Code, out waiting))
            {
                waiting.TrySetResult(packet);
                return true;
            }
            return false;
        }

        internal void Report(INData data)
        {
            mAllocator.RaiseTransaction(mDetail, data);
        }

        internal async Task RunCommand(Door8800Command cmd)
        {
            OnlineAccessPacket packet = cmd.CreatePacket();
            byte[] frame = packet.GetPacketData();
            INCommandDetail detail = cmd.CommandDetail;
            for (int i = 0; i <= detail.RestartCount; i++)
            {
                if (!mActivity)
                {
                    throw new CommandException("Device not connected (offline): " + mDetail.Key);
                }
                TaskCompletionSource<OnlineAccessPacket> waiting = new TaskCompletionSource<OnlineAccessPacket>();
                mWaiting[packet.Code] = waiting;
                await mSendLock.WaitAsync();
                try
                {
                    await mClient.GetStream().WriteAsync(frame, 0, frame.Length);
                }
                finally
                {
                    mSendLock.Release();
                }
                Task done = await Task.WhenAny(waiting.Task, Task.Delay(detail.Timeout));
                if (done == waiting.Task)
                {
                    cmd.CommandNext(waiting.Task.Result);
                    return;
                }
                mWaiting.TryRemove(packet.Code, out waiting);
            }
            throw new CommandException("Command timeout: the device did not answer (" + mDetail.Key + ")");
        }
    }
}
