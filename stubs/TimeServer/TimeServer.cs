// Replacement for the game's time server: a small HTTP server on 127.0.0.1 answering every GET with Clock() as "yyyy-MM-dd HH:mm:ss".
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public static class TimeServer
{
	public static Func<DateTime> Clock = () => DateTime.Now;
	static TcpListener server;
	static string url;

	public static string Start()
	{
		lock (typeof(TimeServer))
		{
			if (server != null) return url;
			server = new TcpListener(IPAddress.Loopback, 0);
			server.Start();
			url = "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "/";
			Task.Run(() => Serve(server));
			return url;
		}
	}

	public static void Stop()
	{
		lock (typeof(TimeServer)) { server?.Stop(); server = null; }
	}

	static async Task Serve(TcpListener l)
	{
		try
		{
			while (true)
			{
				var c = await l.AcceptTcpClientAsync();
				_ = Task.Run(() => Answer(c));
			}
		}
		catch (Exception) { }
	}

	static async Task Answer(TcpClient c)
	{
		using (c)
		{
			try
			{
				var s = c.GetStream();
				var buf = new byte[4096];
				var req = "";
				while (!req.Contains("\r\n\r\n"))
				{
					int n = await s.ReadAsync(buf);
					if (n == 0) return;
					req += Encoding.ASCII.GetString(buf, 0, n);
				}
				var body = Encoding.UTF8.GetBytes(Clock().ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
				var head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
				await s.WriteAsync(head);
				await s.WriteAsync(body);
			}
			catch (Exception) { }
		}
	}
}
