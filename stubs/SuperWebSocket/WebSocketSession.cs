// Part of the SuperWebSocket stand-in: one connected client, its frames in and out.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using SuperSocket.SocketBase;

namespace SuperWebSocket
{
    public class WebSocketSession
    {
        private readonly TcpClient client;
        private readonly Stream stream;
        private readonly object sendLock = new object();
        private readonly IDictionary<object, object> items = new ConcurrentDictionary<object, object>();

        internal WebSocketSession(TcpClient client, Stream stream, string path)
        {
            this.client = client;
            this.stream = stream;
            SessionID = Guid.NewGuid().ToString();
            Path = path;
            RemoteEndPoint = (IPEndPoint)client.Client.RemoteEndPoint;
            StartTime = LastActiveTime = DateTime.Now;
            Connected = true;
        }

        public string SessionID { get; private set; }
        public string Path { get; private set; }
        public IPEndPoint RemoteEndPoint { get; private set; }
        public DateTime StartTime { get; private set; }
        public DateTime LastActiveTime { get; private set; }
        public bool Connected { get; private set; }

        public IDictionary<object, object> Items
        {
            get { return items; }
        }

        public void Send(string message)
        {
            SendFrame(1, Encoding.UTF8.GetBytes(message ?? ""));
        }

        public void Send(byte[] data, int offset, int length)
        {
            byte[] payload = new byte[length];
            Array.Copy(data, offset, payload, 0, length);
            SendFrame(2, payload);
        }

        public void Close()
        {
            Close(CloseReason.ServerClosing);
        }

        public void Close(CloseReason reason)
        {
            // The reason argument is neither stored nor sent, and the close frame carries no
            // status code. SessionClosed reports the reason from the server's read loop.
            if (!Connected) return;
            Connected = false;
            try
            {
                SendFrame(8, new byte[0], true);
            }
            catch (Exception)
            {
            }
            client.Close();
        }

        private void SendFrame(int opcode, byte[] payload, bool closing = false)
        {
            if (!Connected && !closing) throw new InvalidOperationException("The session is closed.");
            MemoryStream frame = new MemoryStream();
            frame.WriteByte((byte)(0x80 | opcode));
            if (payload.Length < 126)
            {
                frame.WriteByte((byte)payload.Length);
            }
            else if (payload.Length <= ushort.MaxValue)
            {
                frame.WriteByte(126);
                frame.WriteByte((byte)(payload.Length >> 8));
                frame.WriteByte((byte)payload.Length);
            }
            else
            {
                frame.WriteByte(127);
                for (int shift = 56; shift >= 0; shift -= 8) frame.WriteByte((byte)((long)payload.Length >> shift));
            }
            frame.Write(payload, 0, payload.Length);
            lock (sendLock)
            {
                stream.Write(frame.ToArray(), 0, (int)frame.Length);
            }
        }

        // Reads frames until the client closes; returns why the session ended.
        internal CloseReason Receive(WebSocketServer server)
        {
            MemoryStream message = new MemoryStream();
            int messageOpcode = 0;
            while (Connected)
            {
                int b0 = stream.ReadByte();
                int b1 = stream.ReadByte();
                if (b0 < 0 || b1 < 0) return CloseReason.ClientClosing;
                bool fin = (b0 & 0x80) != 0;
                int opcode = b0 & 0x0f;
                long length = b1 & 0x7f;
                if (length == 126)
                {
                    byte[] extended = ReadExactly(2);
                    length = (extended[0] << 8) | extended[1];
                }
                else if (length == 127)
                {
                    length = 0;
                    foreach (byte b in ReadExactly(8)) length = (length << 8) | b;
                }
                byte[] mask = (b1 & 0x80) != 0 ? ReadExactly(4) : null;
                // Every frame is read whole into memory, whatever length it claims. No
                // MaxRequestLength-style limit is applied.
                byte[] payload = ReadExactly((int)length);
                if (mask != null)
                {
                    for (int i = 0; i < payload.Length; i++) payload[i] ^= mask[i % 4];
                }
                LastActiveTime = DateTime.Now;
                switch (opcode)
                {
                    case 8:
                        return CloseReason.ClientClosing;
                    case 9:
                        SendFrame(10, payload);
                        break;
                    case 10:
                        break;
                    default:
                        if (opcode != 0) messageOpcode = opcode;
                        message.Write(payload, 0, payload.Length);
                        if (fin)
                        {
                            byte[] data = message.ToArray();
                            message.SetLength(0);
                            if (messageOpcode == 1) server.OnMessage(this, Encoding.UTF8.GetString(data));
                            else if (messageOpcode == 2) server.OnData(this, data);
                            else return CloseReason.ProtocolError;
                        }
                        break;
                }
            }
            return CloseReason.ServerClosing;
        }

        private byte[] ReadExactly(int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0) throw new EndOfStreamException();
                read += n;
            }
            return buffer;
        }
    }
}
