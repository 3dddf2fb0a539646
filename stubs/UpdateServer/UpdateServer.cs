// Stand-in for the game's update server: serves the version file it is given ("VERSION:MESSAGE")
// for whatever address is asked of it, so it also answers as the http_proxy that names it.
// Start: dotnet run --project stubs/UpdateServer -- PORT "VERSION:MESSAGE"
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public static class UpdateServer
{
	public static void Main(string[] args)
	{
		Start(int.Parse(args[0]), args[1]);
		Console.WriteLine("update server on 127.0.0.1:" + args[0] + " until stopped");
		System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
	}

	/// <summary>Listens on 127.0.0.1 at the port and answers every GET with the text.</summary>
	public static TcpListener Start(int port, string text)
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Task.Run(async () =>
		{
			while (true)
			{
				TcpClient client;
				try { client = await listener.AcceptTcpClientAsync(); }
				catch (Exception) { return; }
				_ = Task.Run(() => Answer(client, text));
			}
		});
		return listener;
	}

	static void Answer(TcpClient client, string text)
	{
		using (client)
		using (NetworkStream stream = client.GetStream())
		{
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			string line;
			while (!string.IsNullOrEmpty(line = reader.ReadLine())) { }
			byte[] body = Encoding.UTF8.GetBytes(text);
			byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
			stream.Write(head, 0, head.Length);
			stream.Write(body, 0, body.Length);
		}
	}
}
