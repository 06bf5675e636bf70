// Stand-in support: the accept loop the panel and OSM relay stand-ins share.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Panel
{
    /// <summary>
    /// Listens on 127.0.0.1 and serves each client on its own thread until Stop closes the
    /// listeners and every open client.
    /// </summary>
    public abstract class LoopbackServer : IDisposable
    {
        protected CancellationTokenSource _stop;
        private readonly List<TcpListener> _listeners = new List<TcpListener>();
        private readonly List<TcpClient> _clients = new List<TcpClient>();

        public Action<string> Log { get; set; } = _ => { };

        /// <summary>
        /// Starts a listener (port 0 picks a free port) and returns the port it got.
        /// </summary>
        protected int Listen(int port, string name, Action<TcpClient> serve)
        {
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            _listeners.Add(listener);
            new Thread(() => Accept(listener, serve)) { IsBackground = true, Name = name }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        public void Stop()
        {
            _stop?.Cancel();
            foreach (var listener in _listeners)
            {
                listener.Stop();
            }
            _listeners.Clear();
            lock (_clients)
            {
                foreach (var client in _clients)
                {
                    client.Close();
                }
                _clients.Clear();
            }
        }

        public void Dispose()
        {
            Stop();
        }

        private void Accept(TcpListener listener, Action<TcpClient> serve)
        {
            while (!_stop.IsCancellationRequested)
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

                lock (_clients)
                {
                    _clients.Add(client);
                }
                new Thread(() =>
                {
                    try
                    {
                        serve(client);
                    }
                    catch (Exception ex)
                    {
                        Log("Connection ended: " + ex.Message);
                    }
                    finally
                    {
                        client.Close();
                        lock (_clients)
                        {
                            _clients.Remove(client);
                        }
                    }
                }) { IsBackground = true }.Start();
            }
        }
    }
}
