// `dotnet run --project example`: starts the game at Splash and reads one command a line from standard input.
using System;
using UnityEngine;

static class Program
{
	static void Main()
	{
		Game.Boot(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.prefs");
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
			Console.Write(Game.Command(line));
	}
}
