// The start: plays the Unity player's part. It registers the scenes (Scenes.cs), loads the first,
// runs the frames in real time and reads one command a line from standard input (Commands.cs).
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

static class Program
{
	static void Main(string[] args) {
		System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
		Scenes.Register();
		Host.LoadLevel(0);
		var lines = new BlockingCollection<string>();
		new Thread(() => { string l; while((l = Console.ReadLine()) != null) lines.Add(l); lines.CompleteAdding(); }) { IsBackground = true }.Start();
		var clock = Stopwatch.StartNew();
		double last = 0, runUntil = 0;
		while(true) {
			double now = clock.Elapsed.TotalSeconds;
			if(now >= runUntil) {
				string line;
				if(lines.TryTake(out line)) {
					float r = Commands.Run(line);
					if(r < 0) break;
					runUntil = now + r;
				} else if(lines.IsCompleted) break;
			}
			Host.Step((float)Math.Min(now - last, 0.1));
			if(Host.QuitRequested) break;
			last = now;
			Thread.Sleep(15);
		}
	}
}
