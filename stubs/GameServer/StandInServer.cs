// Plain stand-in for the game's server (which is not rebuilt): the TCP side. One request and one
// reply per connection, then the connection is closed (the client reads until the server closes).
// Connections are served concurrently; the handlers themselves run one at a time under State.Sync.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
    public sealed class StandInServer : IDisposable
    {
        public const int TimeoutMs = 20000; // as the client's own send/receive timeouts

        private readonly string host;
        private readonly int requestedPort;
        private readonly Dictionary<short, Route> routes = Routes.All();
        private TcpListener listener;
        private CancellationTokenSource stop;
        private Task acceptLoop;

        public StandInServer(string host = "127.0.0.1", int port = 10000)
            : this(host, port, new ServerState(ServerSettings.FromEnvironment())) { }

        public StandInServer(string host, int port, ServerState state)
        {
            this.host = string.IsNullOrEmpty(host) ? "127.0.0.1" : host;
            requestedPort = port;
            State = state ?? new ServerState();
        }

        public ServerState State { get; private set; }

        /// <summary>The port listened on (the free port picked when 0 was asked for), once started.</summary>
        public int Port { get; private set; }

        /// <summary>One line per request when set (the console program sets it to standard output).</summary>
        public TextWriter Log { get; set; }

        public void Start()
        {
            if (listener != null) return;
            IPAddress address;
            if (!IPAddress.TryParse(host, out address))
                address = host == "localhost" ? IPAddress.Loopback : Dns.GetHostAddresses(host)[0];
            listener = new TcpListener(address, requestedPort);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            stop = new CancellationTokenSource();
            acceptLoop = Task.Run(() => AcceptLoop(stop.Token));
        }

        public void Stop()
        {
            if (listener == null) return;
            stop.Cancel();
            listener.Stop();
            try { acceptLoop.Wait(2000); } catch (AggregateException) { }
            stop.Dispose();
            listener = null;
        }

        public void Dispose()
        {
            Stop();
        }

        private async Task AcceptLoop(CancellationToken token)
        {
            while (!token.IsCancellationRequested)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync(token);
                }
                catch (Exception) when (token.IsCancellationRequested)
                {
                    return;
                }
                catch (SocketException)
                {
                    continue;
                }
                _ = Task.Run(() => Serve(client));
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                short opcode = 0;
                try
                {
                    client.ReceiveTimeout = TimeoutMs;
                    client.SendTimeout = TimeoutMs;
                    NetworkStream stream = client.GetStream();
                    Packet request = Packet.Read(stream);
                    if (request == null) return;
                    opcode = request.Opcode;
                    Packet reply = Answer(request);
                    if (reply == null)
                    {
                        Write("GameServer: no handler for opcode " + opcode + ", closed without a reply");
                        return;
                    }
                    byte[] bytes = reply.ToBytes();
                    stream.Write(bytes, 0, bytes.Length);
                    stream.Flush();
                    client.Client.Shutdown(SocketShutdown.Send);
                    Write("GameServer: " + opcode + " -> " + reply.Opcode + " (" + reply.Payload.Length + " bytes)");
                }
                catch (Exception e)
                {
                    Write("GameServer: request " + opcode + " failed: " + e.Message);
                }
            }
        }

        /// <summary>The reply to one request packet (null when the opcode has no handler). Usable without sockets.</summary>
        public Packet Answer(Packet request)
        {
            Route route;
            if (!routes.TryGetValue(request.Opcode, out route)) return null;
            PacketWriter reply = new PacketWriter();
            lock (State.Sync)
            {
                route.Handle(State, new PacketReader(request.Payload), reply);
            }
            return new Packet(route.Reply, reply.ToArray());
        }

        private void Write(string line)
        {
            TextWriter log = Log;
            if (log == null) return;
            lock (log) log.WriteLine(line);
        }
    }
}
