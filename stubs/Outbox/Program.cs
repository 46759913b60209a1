// Stands in for the mail server and the HTTP gateways that the site's settings point at (SMS and
// WhatsApp gateways, Telegram-style bots, ERP REST APIs). On 127.0.0.1 it takes SMTP (with STARTTLS
// when given a certificate, and AUTH) and HTTP, and writes each mail (mail-<id>.eml, the message as
// sent, after X-Envelope-From/To lines) and each request (http-<id>.http: method, URL, headers,
// body) to the outbox folder, where the Firebase stand-in writes its push messages too. It answers
// as such a gateway does: SMTP 250s, and HTTP 200 with a JSON status. It is the site's HTTP proxy too
// (http_proxy), for the hosts written into the code: a request with the absolute URL is written and
// answered as the others are, and a CONNECT is answered by TLS with the certificate, then read as HTTP.
// Usage: dotnet Outbox.dll [--dir <folder>] [--smtp <port>] [--http <port>] [--proxy <port>] [--cert <pem> --key <pem>]
// The folder defaults to the environment variable TELREVO_OUTBOX, else "outbox" here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

class Outbox
{
    static string folder;
    static X509Certificate2 certificate;
    static Dictionary<string, X509Certificate2> hostCertificates = new Dictionary<string, X509Certificate2>();
    static long lastId;

    static void Main(string[] args)
    {
        folder = Environment.GetEnvironmentVariable("TELREVO_OUTBOX");
        if (string.IsNullOrEmpty(folder)) folder = "outbox";
        int smtpPort = 2525, httpPort = 8025, proxyPort = 8026;
        string cert = null, key = null;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--dir": folder = args[i + 1]; break;
                case "--smtp": smtpPort = int.Parse(args[i + 1]); break;
                case "--http": httpPort = int.Parse(args[i + 1]); break;
                case "--proxy": proxyPort = int.Parse(args[i + 1]); break;
                case "--cert": cert = args[i + 1]; break;
                case "--key": key = args[i + 1]; break;
                default: throw new ArgumentException("Unknown option " + args[i]);
            }
        }
        folder = Path.GetFullPath(folder);
        Directory.CreateDirectory(folder);
        if (cert != null)
        {
            // Loaded through PKCS#12 so that SslStream can use the key.
            using (X509Certificate2 pem = X509Certificate2.CreateFromPemFile(cert, key))
                certificate = X509CertificateLoader.LoadPkcs12(pem.Export(X509ContentType.Pkcs12), null);
        }

        TcpListener smtp = new TcpListener(IPAddress.Loopback, smtpPort);
        smtp.Start();
        HttpListener http = new HttpListener();
        http.Prefixes.Add("http://127.0.0.1:" + httpPort + "/");
        http.Start();
        TcpListener proxy = new TcpListener(IPAddress.Loopback, proxyPort);
        proxy.Start();
        Console.WriteLine("outbox: SMTP 127.0.0.1:" + smtpPort + ", HTTP 127.0.0.1:" + httpPort + ", proxy 127.0.0.1:" + proxyPort + ", folder " + folder);

        Task.Run(() =>
        {
            while (true)
            {
                TcpClient client = smtp.AcceptTcpClient();
                Task.Run(() => ServeSmtp(client));
            }
        });
        Task.Run(() =>
        {
            while (true)
            {
                TcpClient client = proxy.AcceptTcpClient();
                Task.Run(() => ServeProxy(client));
            }
        });
        while (true)
        {
            HttpListenerContext context = http.GetContext();
            Task.Run(() => ServeHttp(context));
        }
    }

    static string NextId()
    {
        long id = DateTime.UtcNow.Ticks, last;
        do
        {
            last = Interlocked.Read(ref lastId);
            if (id <= last) id = last + 1;
        } while (Interlocked.CompareExchange(ref lastId, id, last) != last);
        return id.ToString();
    }

    // Writes a file whole (through a temporary name), so that a reader never sees half of it.
    static void Save(string name, byte[] content)
    {
        string path = Path.Combine(folder, name);
        File.WriteAllBytes(path + ".tmp", content);
        File.Move(path + ".tmp", path);
        Console.WriteLine("outbox: " + name);
    }

    static void ServeSmtp(TcpClient client)
    {
        using (client)
        {
            Stream stream = client.GetStream();
            // Latin-1 keeps every byte of the message as it came.
            Encoding latin1 = Encoding.Latin1;
            StreamReader reader = new StreamReader(stream, latin1);
            StreamWriter writer = new StreamWriter(stream, latin1) { NewLine = "\r\n", AutoFlush = true };
            bool tls = false;
            string from = null;
            List<string> to = new List<string>();
            try
            {
                writer.WriteLine("220 localhost ESMTP outbox");
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string verb = (line.Length < 4 ? line : line.Substring(0, 4)).ToUpperInvariant();
                    string rest = line.Length > 4 ? line.Substring(4).Trim() : "";
                    if (verb == "EHLO")
                    {
                        writer.WriteLine("250-localhost");
                        if (certificate != null && !tls) writer.WriteLine("250-STARTTLS");
                        if (tls || certificate == null) writer.WriteLine("250-AUTH PLAIN LOGIN");
                        writer.WriteLine("250-8BITMIME");
                        writer.WriteLine("250 SIZE 52428800");
                    }
                    else if (verb == "HELO")
                        writer.WriteLine("250 localhost");
                    else if (line.ToUpperInvariant() == "STARTTLS" && certificate != null && !tls)
                    {
                        writer.WriteLine("220 2.0.0 Ready to start TLS");
                        SslStream ssl = new SslStream(stream);
                        // Mono's SmtpClient asks for TLS 1.0 (SslProtocols.Default), so it is offered too.
#pragma warning disable SYSLIB0039
                        ssl.AuthenticateAsServer(certificate, false, SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12 | SslProtocols.Tls13, false);
#pragma warning restore SYSLIB0039
                        stream = ssl;
                        reader = new StreamReader(stream, latin1);
                        writer = new StreamWriter(stream, latin1) { NewLine = "\r\n", AutoFlush = true };
                        tls = true;
                        from = null;
                        to.Clear();
                    }
                    else if (verb == "AUTH")
                    {
                        string[] parts = rest.Split(' ');
                        if (parts[0].ToUpperInvariant() == "LOGIN")
                        {
                            if (parts.Length < 2)
                            {
                                writer.WriteLine("334 VXNlcm5hbWU6");
                                reader.ReadLine();
                            }
                            writer.WriteLine("334 UGFzc3dvcmQ6");
                            reader.ReadLine();
                        }
                        else if (parts.Length < 2)
                        {
                            writer.WriteLine("334 ");
                            reader.ReadLine();
                        }
                        writer.WriteLine("235 2.7.0 Authentication successful");
                    }
                    else if (verb == "MAIL")
                    {
                        from = Address(rest);
                        to.Clear();
                        writer.WriteLine("250 2.1.0 Ok");
                    }
                    else if (verb == "RCPT")
                    {
                        to.Add(Address(rest));
                        writer.WriteLine("250 2.1.5 Ok");
                    }
                    else if (verb == "DATA")
                    {
                        if (from == null || to.Count == 0)
                        {
                            writer.WriteLine("503 5.5.1 Need MAIL and RCPT first");
                            continue;
                        }
                        writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                        StringBuilder message = new StringBuilder();
                        message.Append("X-Envelope-From: " + from + "\r\n");
                        message.Append("X-Envelope-To: " + string.Join(", ", to) + "\r\n");
                        while ((line = reader.ReadLine()) != null && line != ".")
                            message.Append(line.StartsWith(".") ? line.Substring(1) : line).Append("\r\n");
                        string id = NextId();
                        Save("mail-" + id + ".eml", latin1.GetBytes(message.ToString()));
                        writer.WriteLine("250 2.0.0 Ok: queued as " + id);
                        from = null;
                        to.Clear();
                    }
                    else if (verb == "RSET")
                    {
                        from = null;
                        to.Clear();
                        writer.WriteLine("250 2.0.0 Ok");
                    }
                    else if (verb == "NOOP")
                        writer.WriteLine("250 2.0.0 Ok");
                    else if (verb == "QUIT")
                    {
                        writer.WriteLine("221 2.0.0 Bye");
                        break;
                    }
                    else
                        writer.WriteLine("502 5.5.2 Command not recognized");
                }
            }
            catch (Exception ex) when (ex is IOException || ex is AuthenticationException)
            {
                Console.WriteLine("outbox: SMTP connection ended: " + ex.Message);
            }
        }
    }

    // "FROM:<a@b> SIZE=10" -> "a@b"
    static string Address(string rest)
    {
        int start = rest.IndexOf('<'), end = rest.IndexOf('>');
        if (start >= 0 && end > start) return rest.Substring(start + 1, end - start - 1);
        int colon = rest.IndexOf(':');
        return rest.Substring(colon + 1).Trim();
    }

    static void ServeHttp(HttpListenerContext context)
    {
        HttpListenerRequest request = context.Request;
        MemoryStream body = new MemoryStream();
        request.InputStream.CopyTo(body);
        StringBuilder head = new StringBuilder();
        head.Append(request.HttpMethod + " " + request.Url + " HTTP/" + request.ProtocolVersion + "\r\n");
        foreach (string name in request.Headers.AllKeys)
            head.Append(name + ": " + request.Headers[name] + "\r\n");
        byte[] bytes = Record(head, body, request.Url);
        context.Response.StatusCode = 200;
        context.Response.ContentType = "application/json";
        context.Response.ContentLength64 = bytes.Length;
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
    }

    // Writes a request (its head without the blank line, and body) to the folder; returns the answer.
    static byte[] Record(StringBuilder head, MemoryStream body, Uri url)
    {
        head.Append("\r\n");
        MemoryStream record = new MemoryStream();
        byte[] headBytes = Encoding.UTF8.GetBytes(head.ToString());
        record.Write(headBytes, 0, headBytes.Length);
        body.WriteTo(record);
        string id = NextId();
        Save("http-" + id + ".http", record.ToArray());

        // A WhatsApp-style gateway's instance is connected; other gateways report the message sent.
        string answer = url.AbsolutePath.EndsWith("is_connected")
            ? "{\"status\":\"success\",\"message\":\"Connected\"}"
            : "{\"status\":\"success\",\"message\":\"Success\",\"data\":\"" + id + "\"}";
        return Encoding.UTF8.GetBytes(answer);
    }

    // The site's requests to hosts written into the code, through http_proxy: "GET http://host/path
    // HTTP/1.1", or "CONNECT host:443" and then the request inside TLS. Bodies come with Content-Length.
    static void ServeProxy(TcpClient client)
    {
        using (client)
        {
            Stream stream = client.GetStream();
            string tunnel = null;
            try
            {
                string line;
                while ((line = ReadLine(stream)) != null && line.Length > 0)
                {
                    string[] parts = line.Split(' ');
                    StringBuilder head = new StringBuilder();
                    int length = 0;
                    bool expect = false;
                    string header;
                    while ((header = ReadLine(stream)) != null && header.Length > 0)
                    {
                        head.Append(header + "\r\n");
                        if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                            length = int.Parse(header.Substring(15).Trim());
                        expect |= header.Equals("Expect: 100-continue", StringComparison.OrdinalIgnoreCase);
                    }
                    if (parts[0] == "CONNECT")
                    {
                        Write(stream, "HTTP/1.1 200 Connection established\r\n\r\n");
                        SslStream ssl = new SslStream(stream);
#pragma warning disable SYSLIB0039
                        ssl.AuthenticateAsServer(HostCertificate(parts[1].Split(':')[0]), false, SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12 | SslProtocols.Tls13, false);
#pragma warning restore SYSLIB0039
                        stream = ssl;
                        tunnel = "https://" + (parts[1].EndsWith(":443") ? parts[1].Substring(0, parts[1].Length - 4) : parts[1]);
                        continue;
                    }
                    if (expect) Write(stream, "HTTP/1.1 100 Continue\r\n\r\n");
                    byte[] body = new byte[length];
                    for (int read = 0, n; read < length; read += n)
                        if ((n = stream.Read(body, read, length - read)) == 0) throw new IOException("body cut short");
                    Uri url = new Uri(tunnel + parts[1]);
                    head.Insert(0, parts[0] + " " + url + " " + parts[2] + "\r\n");
                    byte[] answer = Record(head, new MemoryStream(body), url);
                    Write(stream, "HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nContent-Length: " + answer.Length + "\r\n\r\n");
                    stream.Write(answer, 0, answer.Length);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is AuthenticationException)
            {
                Console.WriteLine("outbox: proxy connection ended: " + ex.Message);
            }
        }
    }

    // Mono checks the host's name: each host gets a certificate for its name, issued with the
    // outbox's certificate (which Mono's trust store holds).
    static X509Certificate2 HostCertificate(string host)
    {
        lock (hostCertificates)
        {
            if (!hostCertificates.TryGetValue(host, out X509Certificate2 issued))
            {
                using (RSA key = RSA.Create(2048))
                {
                    CertificateRequest request = new CertificateRequest("CN=" + host, key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                    SubjectAlternativeNameBuilder names = new SubjectAlternativeNameBuilder();
                    if (IPAddress.TryParse(host, out IPAddress address)) names.AddIpAddress(address); else names.AddDnsName(host);
                    request.CertificateExtensions.Add(names.Build());
                    using (X509Certificate2 made = request.Create(certificate, certificate.NotBefore, certificate.NotAfter, BitConverter.GetBytes(DateTime.UtcNow.Ticks)))
                    using (X509Certificate2 withKey = made.CopyWithPrivateKey(key))
                        issued = X509CertificateLoader.LoadPkcs12(withKey.Export(X509ContentType.Pkcs12), null);
                }
                hostCertificates[host] = issued;
            }
            return issued;
        }
    }

    // One line of a request's head (up to CRLF), read byte by byte so that the body stays in the stream.
    static string ReadLine(Stream stream)
    {
        StringBuilder line = new StringBuilder();
        int b;
        while ((b = stream.ReadByte()) >= 0 && b != '\n')
            if (b != '\r') line.Append((char)b);
        return b < 0 && line.Length == 0 ? null : line.ToString();
    }

    static void Write(Stream stream, string text)
    {
        byte[] bytes = Encoding.Latin1.GetBytes(text);
        stream.Write(bytes, 0, bytes.Length);
    }
}
