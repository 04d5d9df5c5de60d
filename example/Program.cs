// The host's part for the first screens: Unity's part is done by the engine stand-in; this builds the scenes, runs frames,
// taps the start button and prints what each screen shows and every message, toast and log line.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

class Program
{
	static void Main()
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Register();
		EngineHost.Echo = true;
		Console.WriteLine("DOT_SERVER: " + (Environment.GetEnvironmentVariable("DOT_SERVER") ?? "(none: offline)"));

		EngineHost.LoadScene(Scenes.First);
		Show();
		EngineHost.Frame(); // StartFirstScene.Start: version, GameID, run counter, then the loading screen
		Console.WriteLine("run " + PlayerPrefs.GetInt("count_run") + ", version " + PlayerPrefs.GetString("versionName") + ", next " + PlayerPrefs.GetString("loadlevel"));

		LoadLevel loading = UnityEngine.Object.FindObjectOfType<LoadLevel>();
		EngineHost.Frame();
		Show();
		for (int i = 1; i < 500 && !loading.StartGameButton.gameObject.activeSelf; i++)
		{
			EngineHost.Frame();
			if (i % 50 == 0) Console.WriteLine("  Progress: " + loading.Progress.text);
		}
		Console.WriteLine("  Progress: " + loading.Progress.text + ", start button shown");
		Show();

		Console.WriteLine("> tap " + loading.StartGameButton.name);
		loading.StartScene();
		EngineHost.RunFrames(2);
		WWW.WaitAll(); // the menu's version and news requests (they fail at once when offline)
		EngineHost.RunFrames(8);
		Show();
		Console.WriteLine("errors: " + EngineHost.Exceptions.Count);
	}

	static void Show()
	{
		Console.WriteLine("==== screen: " + Application.loadedLevelName + " (level " + Application.loadedLevel + ")");
		int n = 0;
		foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
			if (t.text.Length > 0) { n++; Console.WriteLine("  " + t.name + ": " + t.text.Replace("\n", "\n    ")); }
		if (n == 0) Console.WriteLine("  (no text)");
	}
}
