// Stand-in of the game's server: the console entry. Usage: GameServer [port] (default 8888); runs until killed.
using System;
using System.Globalization;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port = 8888;
			if (args.Length > 0 && !int.TryParse(args[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out port))
			{
				Console.Error.WriteLine("usage: GameServer [port]");
				return 2;
			}
			Server server = new Server(port);
			try
			{
				server.Start();
			}
			catch (System.Net.HttpListenerException e)
			{
				Console.Error.WriteLine("Game server cannot listen on " + server.Url + ": " + e.Message);
				return 1;
			}
			Console.WriteLine("Game server listening on " + server.Url);
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}
	}
}
