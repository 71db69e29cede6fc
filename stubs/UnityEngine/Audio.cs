// Stand-in for the Unity engine's (UnityEngine) audio and web requests: AudioClip, AudioSource with
// a mixer that feeds OnAudioFilterRead, the microphone device (read from the 16-bit PCM WAV file
// that the MICROPHONE environment variable names) and WWW (file:// URLs read the file, other URLs
// are real requests).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		internal float[] data;

		/// <summary>Sample frames per channel.</summary>
		public int samples { get; private set; }

		public int channels { get; private set; }

		public int frequency { get; private set; }

		public float length { get { return samples / (float)frequency; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };
		}

		/// <summary>Copies interleaved samples out from a sample frame offset.</summary>
		public bool GetData(float[] data, int offsetSamples)
		{
			int start = offsetSamples * channels;
			Array.Copy(this.data, start, data, 0, Math.Max(0, Math.Min(data.Length, this.data.Length - start)));
			return true;
		}

		public bool SetData(float[] data, int offsetSamples)
		{
			int start = offsetSamples * channels;
			Array.Copy(data, 0, this.data, start, Math.Max(0, Math.Min(data.Length, this.data.Length - start)));
			return true;
		}

		/// <summary>Decodes a 16-bit PCM WAV file.</summary>
		internal static AudioClip FromWav(string name, byte[] wav)
		{
			int channels = 1, rate = 44100, pos = 12;
			while (pos + 8 <= wav.Length)
			{
				string id = System.Text.Encoding.ASCII.GetString(wav, pos, 4);
				int size = BitConverter.ToInt32(wav, pos + 4);
				if (id == "fmt ")
				{
					channels = BitConverter.ToInt16(wav, pos + 10);
					rate = BitConverter.ToInt32(wav, pos + 12);
				}
				else if (id == "data")
				{
					int count = Math.Min(size, wav.Length - pos - 8) / 2;
					AudioClip clip = Create(name, count / channels, channels, rate, false, false);
					for (int i = 0; i < clip.data.Length; i++) clip.data[i] = BitConverter.ToInt16(wav, pos + 8 + 2 * i) / 32768f;
					return clip;
				}
				pos += 8 + size + (size & 1);
			}
			throw new InvalidDataException("No data chunk in WAV file " + name);
		}
	}

	public class AudioSource : Behaviour
	{
		float position;

		public AudioClip clip { get; set; }

		public float volume { get; set; } = 1f;

		public bool mute { get; set; }

		public bool isPlaying { get; private set; }

		/// <summary>Advances while playing and stops at the clip's end.</summary>
		public float time { get { return position; } set { position = value; } }

		public void Play()
		{
			if (clip != null && position >= clip.length) position = 0;
			isPlaying = clip != null;
		}

		public void Pause() { isPlaying = false; }

		public void Stop()
		{
			isPlaying = false;
			position = 0;
		}

		/// <summary>
		/// Sums this frame of every playing source into an interleaved stereo buffer, advances them,
		/// and hands the buffer to the scripts that have OnAudioFilterRead.
		/// </summary>
		internal static void Mix(List<MonoBehaviour> scripts)
		{
			int rate = AudioSettings.outputSampleRate;
			int frames = (int)Math.Round(rate * Player.FrameTime);
			var buffer = new float[frames * 2];
			foreach (Object o in FindObjectsOfType(typeof(AudioSource)))
			{
				var source = (AudioSource)o;
				if (!source.enabled || !source.isPlaying) continue;
				AudioClip c = source.clip;
				for (int k = 0; k < frames && !source.mute; k++)
				{
					int f = (int)((source.position + k / (double)rate) * c.frequency);
					if (f >= c.samples) break;
					for (int ch = 0; ch < 2; ch++) buffer[k * 2 + ch] += c.data[f * c.channels + Math.Min(ch, c.channels - 1)] * source.volume;
				}
				source.position += Player.FrameTime;
				if (source.position >= c.length)
				{
					source.position = c.length;
					source.isPlaying = false;
				}
			}
			foreach (MonoBehaviour mb in scripts)
			{
				if (Player.Runs(mb)) Player.Call(mb, "OnAudioFilterRead", buffer, 2);
			}
		}
	}

	public static class AudioSettings
	{
		public static int outputSampleRate { get { return 44100; } }
	}

	/// <summary>One device while MICROPHONE names a WAV file; its clip fills as frames pass.</summary>
	public static class Microphone
	{
		static AudioClip recording;
		static AudioClip input;
		static int written;

		static string wavPath { get { return Environment.GetEnvironmentVariable("MICROPHONE"); } }

		public static string[] devices
		{
			get { return string.IsNullOrEmpty(wavPath) || !File.Exists(wavPath) ? new string[0] : new[] { "WAV " + Path.GetFileName(wavPath) }; }
		}

		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
		{
			input = AudioClip.FromWav(wavPath, File.ReadAllBytes(wavPath));
			recording = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false, false);
			written = 0;
			return recording;
		}

		public static void End(string deviceName) { recording = null; }

		internal static void Fill()
		{
			if (recording == null) return;
			int count = (int)Math.Round(recording.frequency * Player.FrameTime);
			for (int i = 0; i < count && written < recording.samples; i++, written++)
			{
				long f = (long)written * input.frequency / recording.frequency;
				if (f < input.samples) recording.data[written] = input.data[f * input.channels];
			}
		}
	}

	/// <summary>
	/// Reads file:// URLs; any other URL is a real request. Both finish at once, within the
	/// request's timeout.
	/// </summary>
	public class WWW
	{
		static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly string url;
		readonly byte[] bytes;

		public WWW(string url)
		{
			this.url = url;
			try
			{
				if (url.StartsWith("file://")) bytes = File.ReadAllBytes(url.Substring("file://".Length));
				else bytes = client.GetByteArrayAsync(url).GetAwaiter().GetResult();
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
		}

		public bool isDone { get { return true; } }

		public string error { get; private set; }

		public AudioClip GetAudioClip(bool threeD)
		{
			return bytes == null ? null : AudioClip.FromWav(Path.GetFileName(url), bytes);
		}
	}

	public class WWWForm { }
}
