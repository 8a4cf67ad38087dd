// Stand-in for the SuperSimpleTcp package, which is not served here: just the members that the
// display calls. A real TcpListener accepts clients in the background, and what they send raises
// Events.DataReceived.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace SuperSimpleTcp
{
    public class SimpleTcpServer
    {
        private readonly TcpListener listener;

        public SimpleTcpServerEvents Events { get; } = new SimpleTcpServerEvents();

        /// <summary>
        /// An empty address listens on all of this machine's addresses.
        /// </summary>
        public SimpleTcpServer(string listenerIp, int port)
        {
            listener = new TcpListener(string.IsNullOrEmpty(listenerIp) ? IPAddress.Any : IPAddress.Parse(listenerIp), port);
        }

        public void Start()
        {
            listener.Start();
            Task.Run(AcceptClients);
        }

        public void Stop()
        {
            listener.Stop();
        }

        private async Task AcceptClients()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync();
                }
                catch (Exception ex) when (ex is ObjectDisposedException || ex is SocketException || ex is InvalidOperationException)
                {
                    return; // stopped
                }
                _ = ReadClient(client);
            }
        }

        private async Task ReadClient(TcpClient client)
        {
            using (client)
            {
                var stream = client.GetStream();
                var buffer = new byte[4096];
                try
                {
                    int read;
                    while ((read = await stream.ReadAsync(buffer, 0, buffer.Length)) > 0)
                    {
                        var data = new byte[read];
                        Array.Copy(buffer, data, read);
                        Events.OnDataReceived(this, new DataReceivedEventArgs(data));
                    }
                }
                catch (IOException)
                {
                    // the client went away
                }
            }
        }
    }

    public class SimpleTcpServerEvents
    {
        public event EventHandler<DataReceivedEventArgs> DataReceived;

        internal void OnDataReceived(object sender, DataReceivedEventArgs e)
        {
            DataReceived?.Invoke(sender, e);
        }
    }

    public class DataReceivedEventArgs : EventArgs
    {
        public DataReceivedEventArgs(byte[] data)
        {
            Data = data;
        }

        public byte[] Data { get; }
    }
}
