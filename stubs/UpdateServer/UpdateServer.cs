// Stand-in for the game maker's update server, which is not here: it serves the files of a folder
// over HTTP on loopback. It answers both plain requests and requests sent to it as an HTTP proxy
// (with the whole address in the request line), so that the game's fixed host reaches it when the
// proxy setting points at it.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class UpdateServer
{
	readonly string folder;
	readonly TcpListener listener;

	public UpdateServer(string folder, int port)
	{
		this.folder = Path.GetFullPath(folder);
		listener = new TcpListener(IPAddress.Loopback, port);
	}

	public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

	public void Start()
	{
		listener.Start();
		new Thread(() =>
		{
			try
			{
				while (true)
				{
					TcpClient client = listener.AcceptTcpClient();
					new Thread(() => Answer(client)) { IsBackground = true }.Start();
				}
			}
			catch (SocketException) { }
			catch (ObjectDisposedException) { }
		}) { IsBackground = true }.Start();
	}

	public void Stop() { listener.Stop(); }

	void Answer(TcpClient client)
	{
		using (client)
		using (NetworkStream stream = client.GetStream())
		{
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			string requestLine = reader.ReadLine() ?? "";
			string header;
			while (!string.IsNullOrEmpty(header = reader.ReadLine())) { }
			string[] parts = requestLine.Split(' ');
			string target = parts.Length > 1 ? parts[1] : "/";
			Uri absolute;
			string path = Uri.TryCreate(target, UriKind.Absolute, out absolute) ? absolute.AbsolutePath : target.Split('?')[0];
			string file = Path.GetFullPath(Path.Combine(folder, Uri.UnescapeDataString(path).TrimStart('/')));
			byte[] body;
			string status;
			if (file.StartsWith(folder + Path.DirectorySeparatorChar) && File.Exists(file))
			{
				body = File.ReadAllBytes(file);
				status = "200 OK";
			}
			else
			{
				body = Encoding.ASCII.GetBytes("not found");
				status = "404 Not Found";
			}
			string type = file.EndsWith(".xml") ? "text/xml" : file.EndsWith(".png") ? "image/png" : "text/plain";
			byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + type + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
			stream.Write(head, 0, head.Length);
			stream.Write(body, 0, body.Length);
		}
	}
}
