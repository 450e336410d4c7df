// What every test shares: a fresh start of the game from a PlayerPrefs file of its own, typed commands, and what `show` prints.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
	protected readonly string prefs = Path.GetTempFileName();
	TcpListener server;

	protected Play()
	{
		Environment.SetEnvironmentVariable("WWW_ADDRESS", null);
		Environment.SetEnvironmentVariable("AD_NO_FILL", null);
		Game.Boot(prefs);
	}

	public void Dispose()
	{
		server?.Stop();
		File.Delete(prefs);
	}

	protected static void Do(params string[] commands)
	{
		foreach (var c in commands) Game.Command(c);
	}

	protected static string Show() => Game.Command("show");

	/// The value of the first `key: value` line that show prints, or null.
	protected string this[string key] => Show().Split('\n').Select(l => l.Split(": ", 2)).FirstOrDefault(p => p[0] == key)?[1];

	protected float Number(string key) => float.Parse(this[key], System.Globalization.CultureInfo.InvariantCulture);

	/// A server on this machine that answers every GET, and WWW pointed at it.
	protected void Online()
	{
		server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		Environment.SetEnvironmentVariable("WWW_ADDRESS", "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "/");
		var listener = server;
		Task.Run(async () =>
		{
			while (true)
			{
				using var client = await listener.AcceptTcpClientAsync();
				var stream = client.GetStream();
				await stream.ReadAsync(new byte[4096]);
				await stream.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok"));
			}
		});
	}

	/// From Splash through the bus and level choice into the game at level 1.
	protected static void StartLevel() => Do("click Play_click", "click Play_Click", "click LevelClick 1", "click StartClick", "wait 0.1");

	/// Level 1 up to the pick-up: through checkpoint 0, stopped square on the pad 50 m ahead, until all are aboard.
	protected static void PickUp() => Do("drive 10", "wait 5", "drive 0", "wait 9");
}
