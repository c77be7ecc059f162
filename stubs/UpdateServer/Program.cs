// The update server stand-in as a program: serves its www folder (or the one given) on loopback.
//   dotnet run --project stubs/UpdateServer [-- PORT [FOLDER]]
using System;
using System.IO;
using System.Threading;

static class Program
{
	static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
		string folder = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "www");
		UpdateServer server = new UpdateServer(folder, port);
		server.Start();
		Console.WriteLine("serving " + folder + " on http://127.0.0.1:" + server.Port + "/");
		Thread.Sleep(Timeout.Infinite);
	}
}
