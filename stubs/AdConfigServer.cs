// Stand-in for the game's ad-config server: it listens on this machine's loopback and answers every
// GET, asked directly or through it as an HTTP proxy, with one ad-config file.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class AdConfigServer {
    /// <summary>Serves the file on the port (0 takes a free one) and returns the port.</summary>
    public static int Start(int port, string file) {
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        new Thread(() => {
            while (true) {
                using (TcpClient client = listener.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream()) try {
                    var reader = new StreamReader(stream, Encoding.ASCII);
                    while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                    byte[] body = File.ReadAllBytes(file);
                    byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nContent-Length: "
                        + body.Length + "\r\nConnection: close\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    stream.Write(body, 0, body.Length);
                } catch (IOException) { }
            }
        }) { IsBackground = true }.Start();
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }
}
