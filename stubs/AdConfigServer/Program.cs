// Stand-in for the remote ad-config server: `dotnet AdConfigServer.dll BODY [PORT]` answers every HTTP GET with BODY.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

byte[] body = Encoding.UTF8.GetBytes(args[0]);
var listener = new TcpListener(IPAddress.Loopback, args.Length > 1 ? int.Parse(args[1]) : 0);
listener.Start();
Console.WriteLine("listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
Console.Out.Flush();

while (true)
{
    using TcpClient client = listener.AcceptTcpClient();
    using NetworkStream stream = client.GetStream();
    var reader = new StreamReader(stream, Encoding.ASCII);
    string[] request = (reader.ReadLine() ?? "").Split(' ');
    while (!string.IsNullOrEmpty(reader.ReadLine())) { }
    if (request[0] != "GET")
        continue;
    stream.Write(Encoding.ASCII.GetBytes($"HTTP/1.1 200 OK\r\nContent-Length: {body.Length}\r\nConnection: close\r\n\r\n"));
    stream.Write(body);
    Console.WriteLine("served GET " + request[1]);
    Console.Out.Flush();
}
