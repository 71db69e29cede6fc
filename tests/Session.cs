using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the host in a folder of its own, with every static of the app and the stand-ins
/// back at its first value, and standard output captured.
/// </summary>
public sealed class Session : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	readonly string home = Directory.GetCurrentDirectory();
	static readonly List<KeyValuePair<FieldInfo, object>> initial = Statics();
	public readonly string Folder = Path.Combine(Path.GetTempPath(), "recorder-test-" + Guid.NewGuid().ToString("N"));

	/// <summary>Starts the host; before runs first (files, prefs), and the countdown is waited out.</summary>
	public Session(bool menu = true, Action before = null)
	{
		foreach (KeyValuePair<FieldInfo, object> f in initial)
		{
			bool collection = f.Value is IEnumerable && !(f.Value is Array) && !(f.Value is string);
			f.Key.SetValue(null, collection ? Activator.CreateInstance(f.Value.GetType()) : f.Value);
		}
		Environment.SetEnvironmentVariable("MICROPHONE", null);
		Directory.CreateDirectory(Path.Combine(Folder, "Music"));
		Directory.SetCurrentDirectory(Folder);
		Console.SetOut(output);
		if (before != null) before();
		Host.Start();
		if (menu) Run("wait 10.5");
	}

	/// <summary>The first values of the statics of the app and the stand-ins; collections start empty.</summary>
	static List<KeyValuePair<FieldInfo, object>> Statics()
	{
		var list = new List<KeyValuePair<FieldInfo, object>>();
		foreach (Type t in typeof(Shop).Assembly.GetTypes())
		{
			if (t.ContainsGenericParameters) continue;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!f.IsLiteral && !f.IsInitOnly) list.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
			}
		}
		return list;
	}

	/// <summary>All that the run has printed.</summary>
	public string Output { get { return output.ToString(); } }

	/// <summary>Runs the commands and returns what they printed.</summary>
	public string Run(params string[] lines)
	{
		return Do(() => { foreach (string line in lines) Host.Execute(line); });
	}

	/// <summary>Runs the action and returns what it printed.</summary>
	public string Do(Action action)
	{
		int start = output.GetStringBuilder().Length;
		action();
		return output.ToString().Substring(start);
	}

	public static T Get<T>(string name) { return Player.FindAny(name).GetComponent<T>(); }

	public static bool Active(string name) { return Player.FindAny(name).activeInHierarchy; }

	/// <summary>A WAV of the given length becomes the microphone.</summary>
	public void Microphone(float seconds)
	{
		string path = Path.Combine(Folder, "mic.wav");
		Wav(path, seconds);
		Environment.SetEnvironmentVariable("MICROPHONE", path);
	}

	/// <summary>Writes a 16-bit mono WAV at 44100 Hz whose samples follow Sample(i).</summary>
	public static void Wav(string path, float seconds)
	{
		int n = (int)(seconds * 44100);
		using (var w = new BinaryWriter(File.Create(path)))
		{
			w.Write("RIFF".ToCharArray()); w.Write(36 + 2 * n); w.Write("WAVEfmt ".ToCharArray());
			w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(44100); w.Write(88200); w.Write((short)2); w.Write((short)16);
			w.Write("data".ToCharArray()); w.Write(2 * n);
			for (int i = 0; i < n; i++) w.Write(Sample(i));
		}
	}

	public static short Sample(int i) { return (short)(i * 37 % 20000 - 10000); }

	public void Dispose()
	{
		Console.SetOut(console);
		Directory.SetCurrentDirectory(home);
		Environment.SetEnvironmentVariable("MICROPHONE", null);
		Directory.Delete(Folder, true);
	}
}
