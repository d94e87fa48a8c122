// Stand-in for the platform's servers (widget service, data sources, update server, log service,
// report server): the command line around StandInServer, which serves the files of the folder it
// is given, with no canned answers. Folder layout: StandInServer.cs.
//   mono PlatformServer.exe --port 8765 --root <folder> [--report-port 8766]
using System;
using System.Threading;

namespace PlatformServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string root = null;
			int port = 8765, reportPort = -1;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				switch (args[i])
				{
					case "--root": root = args[i + 1]; break;
					case "--port": port = int.Parse(args[i + 1]); break;
					case "--report-port": reportPort = int.Parse(args[i + 1]); break;
					default: root = null; i = args.Length; break;
				}
			}
			if (root == null || args.Length % 2 != 0)
			{
				Console.Error.WriteLine("usage: PlatformServer --port 8765 --root <folder> [--report-port 8766]");
				return 1;
			}
			var server = new StandInServer(root, port, reportPort) { Log = Console.Out };
			server.Start();
			Console.WriteLine("Serving {0} at {1}{2}", server.Root, server.BaseUrl,
				server.ReportPort > 0 ? ", reports on 127.0.0.1:" + server.ReportPort : "");
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}
	}
}
