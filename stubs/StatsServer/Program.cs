// Stand-in for the stats server that hands out banner timings: answers every HTTP request with "MIN#MAX".
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

/// <summary>
/// Tiny HTTP server on 127.0.0.1, run with PORT MIN MAX; it runs until killed.
/// </summary>
public static class Program
{
    public static async Task Main(string[] _Args)
    {
        int port = int.Parse(_Args[0]);
        string body = _Args[1] + "#" + _Args[2];
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("Stats server listening on 127.0.0.1:" + port + ", answering " + body);
        while (true)
        {
            TcpClient client = await listener.AcceptTcpClientAsync();
            _ = Answer(client, body);
        }
    }

    /// <summary>
    /// Reads the request head up to its blank line, whatever the URI, and sends the body.
    /// </summary>
    private static async Task Answer(TcpClient _Client, string _Body)
    {
        using (_Client)
        {
            try
            {
                NetworkStream stream = _Client.GetStream();
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                while (!string.IsNullOrEmpty(await reader.ReadLineAsync()))
                {
                }
                byte[] response = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: "
                    + Encoding.ASCII.GetByteCount(_Body) + "\r\nConnection: close\r\n\r\n" + _Body);
                await stream.WriteAsync(response, 0, response.Length);
            }
            catch (IOException)
            {
                // A client that goes away mid-request is dropped.
            }
        }
    }
}
