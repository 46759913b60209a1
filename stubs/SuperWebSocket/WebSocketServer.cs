// Stands in for the SuperWebSocket library (with the SuperSocket.SocketBase types its events use):
// a WebSocket server (RFC 6455) on a TCP port that devices connect to, with one session per
// connection. Text messages in and out; ping is answered; binary messages are raised as data.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using SuperSocket.SocketBase;

namespace SuperSocket.SocketBase
{
    public delegate void SessionHandler<TAppSession>(TAppSession session);

    public delegate void SessionHandler<TAppSession, TParam>(TAppSession session, TParam value);

    public enum CloseReason
    {
        Unknown,
        ServerShutdown,
        ClientClosing,
        ServerClosing,
        ProtocolError,
        SocketError
    }

    public enum ServerState
    {
        NotInitialized,
        NotStarted,
        Running,
        Stopped
    }
}

namespace SuperWebSocket
{
    public class WebSocketServer : IDisposable
    {
        private readonly ConcurrentDictionary<string, WebSocketSession> sessions = new ConcurrentDictionary<string, WebSocketSession>();
        private IPAddress address = IPAddress.Any;
        private int port;
        private TcpListener listener;

        public ServerState State { get; private set; }

        public event SessionHandler<WebSocketSession> NewSessionConnected;
        public event SessionHandler<WebSocketSession, string> NewMessageReceived;
        public event SessionHandler<WebSocketSession, byte[]> NewDataReceived;
        public event SessionHandler<WebSocketSession, CloseReason> SessionClosed;

        public bool Setup(int port)
        {
            return Setup("Any", port);
        }

        public bool Setup(string ip, int port)
        {
            if (port <= 0 || port > 65535) return false;
            // Only "Any" is taken as a name here, and any other text goes to IPAddress.Parse;
            // SuperSocket also accepts "IPv6Any", but that value would throw here.
            address = string.Equals(ip, "Any", StringComparison.OrdinalIgnoreCase) ? IPAddress.Any : IPAddress.Parse(ip);
            this.port = port;
            State = ServerState.NotStarted;
            return true;
        }

        public bool Start()
        {
            if (State != ServerState.NotStarted && State != ServerState.Stopped) return false;
            try
            {
                listener = new TcpListener(address, port);
                listener.Start();
            }
            catch (SocketException)
            {
                return false;
            }
            State = ServerState.Running;
            new Thread(AcceptLoop) { IsBackground = true, Name = "WebSocketServer:" + port }.Start();
            return true;
        }

        public void Stop()
        {
            if (State != ServerState.Running) return;
            State = ServerState.Stopped;
            listener.Stop();
            // The reason given here is ignored. SessionClosed is raised later from each session's
            // own thread, with the reason its read loop or exception produced. Handlers never see
            // ServerShutdown, although SuperSocket reports that reason when the server stops.
            foreach (WebSocketSession session in sessions.Values) session.Close(CloseReason.ServerShutdown);
        }

        public void Dispose()
        {
            Stop();
        }

        public WebSocketSession GetSessionByID(string sessionID)
        {
            WebSocketSession session;
            return sessionID != null && sessions.TryGetValue(sessionID, out session) ? session : null;
        }

        public IEnumerable<WebSocketSession> GetAllSessions()
        {
            return sessions.Values.ToList();
        }

        public IEnumerable<WebSocketSession> GetSessions(Func<WebSocketSession, bool> critera)
        {
            return sessions.Values.Where(critera).ToList();
        }

        private void AcceptLoop()
        {
            while (State == ServerState.Running)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            WebSocketSession session = null;
            CloseReason reason = CloseReason.ClientClosing;
            try
            {
                NetworkStream stream = client.GetStream();
                string path;
                if (!Handshake(stream, out path))
                {
                    client.Close();
                    return;
                }
                session = new WebSocketSession(client, stream, path);
                sessions[session.SessionID] = session;
                if (NewSessionConnected != null) NewSessionConnected(session);
                reason = session.Receive(this);
            }
            catch (Exception)
            {
                reason = CloseReason.SocketError;
            }
            if (session == null) return;
            WebSocketSession removed;
            sessions.TryRemove(session.SessionID, out removed);
            session.Close(reason);
            if (SessionClosed != null) SessionClosed(session, reason);
        }

        internal void OnMessage(WebSocketSession session, string message)
        {
            if (NewMessageReceived != null) NewMessageReceived(session, message);
        }

        internal void OnData(WebSocketSession session, byte[] data)
        {
            if (NewDataReceived != null) NewDataReceived(session, data);
        }

        // Reads the HTTP upgrade request and answers it as RFC 6455 says.
        private static bool Handshake(NetworkStream stream, out string path)
        {
            path = "/";
            StringBuilder request = new StringBuilder();
            while (!request.ToString().EndsWith("\r\n\r\n"))
            {
                int b = stream.ReadByte();
                if (b < 0 || request.Length > 16384) return false;
                request.Append((char)b);
            }
            string[] lines = request.ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            string[] requestLine = lines[0].Split(' ');
            if (requestLine.Length > 1) path = requestLine[1];
            string key = lines.Skip(1).Select(l => l.Split(new[] { ':' }, 2))
                .Where(p => p.Length == 2 && p[0].Trim().Equals("Sec-WebSocket-Key", StringComparison.OrdinalIgnoreCase))
                .Select(p => p[1].Trim()).FirstOrDefault();
            // Only the RFC 6455 key handshake is accepted, and other headers are not read. A
            // request without Sec-WebSocket-Key, such as the older drafts SuperWebSocket also
            // accepts, is refused here.
            if (key == null) return false;
            string accept;
            using (SHA1 sha1 = SHA1.Create())
            {
                accept = Convert.ToBase64String(sha1.ComputeHash(Encoding.ASCII.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
            }
            byte[] response = Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n");
            stream.Write(response, 0, response.Length);
            return true;
        }
    }
}
