/*
 * Saves an AudioClip as a 16-bit PCM WAV under the memory card's Music folder. Save names the file
 * by timestamp and starts a coroutine. That coroutine writes a placeholder header and streams
 * samples in chunks, updating the static progress value. It then rewrites the header with the real
 * length and shows the file name on the alert. The shared fields hold the format and the open
 * stream between these steps.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using UnityEngine;

public class SavWave : MonoBehaviour
{
	public static float progress;

	/// <summary>
	/// The 44 bytes are 12 for the RIFF chunk, 24 for fmt and 8 for the data chunk header.
	/// </summary>
	const int headerSize = 44;
	const int bufferSize = 2048;

	int pintOutputRate;
	ushort pintChannels;
	FileStream fileStream;

	public GameObject Alert;

	public string NameRecord;

	public void Save(AudioClip clip)
    {
		string path = string.Empty;
		Debug.Log("Start save track path = " + path);
		try
		{
			if (!path.ToLower().EndsWith(".wav"))
			{
				// path starts empty, so a timestamped name is always built and kept in NameRecord.
				// "HH" is the 24-hour clock, so saves twelve hours apart get different names.
				path = path + DateTime.Now.ToString("rec_MM-dd-yy_HH-mm-ss") + ".wav";
				NameRecord = path;
				Debug.Log("Start save track name = " + path);
			}
			// Without a card root the path stays relative, as "Music/rec_....wav".
			StartCoroutine(SaveAudioFileRoutine(clip, GetAndroidMemoryCardPath() + "Music/" + NameRecord));
		}
		catch
		{
		}
	}

	public string GetAndroidMemoryCardPath()
	{
		if (Directory.Exists("/storage/sdcard0/"))
			return "/storage/sdcard0/";
		else if (Directory.Exists("/sdcard/"))
			return "/sdcard/";
		else
			return string.Empty;
	}

	IEnumerator SaveAudioFileRoutine (AudioClip clip, string path)
	{
		Debug.Log("Save track in Coroutine name = " + path);
		// The header takes the clip's frequency and channel count.
		pintOutputRate = clip.frequency;
		// WriteHeader reads these fields, so they must be set before its first call.
		pintChannels = (ushort)clip.channels;
		try
		{
			// The recordings folder is made if the device has none.
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			fileStream = new FileStream(path, FileMode.Create);
			// The length is 0 here, so both size fields are placeholders until the final rewrite.
			WriteHeader();	
		}
		catch (IOException ex)
		{
			Debug.LogException(ex);
			yield break;
		}

		int position = 0;
		// This counts interleaved floats, so 1000 stereo frames give 2000.
		int total = clip.samples * clip.channels;
		while (position < total)
		{
			float[] buffer;

			// With a total of 5000, the chunks are 2048, 2048 and then 904.
			if (position > total - bufferSize)
			{
				buffer = new float[total - position];
			}
			else
			{
				buffer = new float[bufferSize];
			}
			// The GetData offset counts frames, hence the division by the channel count.
			clip.GetData (buffer, position / clip.channels);
			ConvertAndWrite(buffer);
			// After a short last chunk the position passes the total, which ends the loop.
			position += bufferSize;

			// With a total of 102400, position 2048 gives 20 per mille, so it yields and sets
			// progress to 100 * 43008 / 102400 = 42.
			if((int)(1000f * position / total) % 20 == 0)
			{
				progress = Mathf.Clamp((float)( 100 * ( 1024 * 40 + position ) ) / total, 0f, 100f);
				yield return null;
			}
		}

		// The length includes the 44 header bytes.
		long length = fileStream.Length;
		fileStream.Position = 0;
		WriteHeader(length);

		if (fileStream != null)
		{
			fileStream.Close();
		}
		Debug.Log("End save track track in Coroutine name = " + path);
		SaveComplete(path);
	}
	
	public void SaveComplete(string path)
    {
		Alert.transform.GetChild(0).GetChild(1).GetComponent<UILabel>().text = NameRecord;
		Alert.GetComponent<TweenAlpha>().PlayForward();
		Debug.Log("Save complete path = " + path);
	}

	public void OffAlert()
    {
		Alert.GetComponent<TweenAlpha>().PlayReverse();
    }

	private void ConvertAndWrite(float[] dataSource)
	{
		short[] intData = new short[dataSource.Length * 2];
		byte[] bytesData = new byte[dataSource.Length * 2];

		int rescaleFactor = 32767;
		for (int i = 0; i< dataSource.Length; i++)
		{
			// A sample of 0.5 becomes 16383 and -1.0 becomes -32767, and each takes two bytes at
			// offset i * 2.
			intData[i] = (short)(dataSource[i] * rescaleFactor);
			byte[] byteArr = new byte[2];
			byteArr = BitConverter.GetBytes(intData[i]);
			byteArr.CopyTo(bytesData, i * 2);
		}
		fileStream.Write(bytesData, 0, bytesData.Length);
	}

	private void WriteHeader(long length = 0)
	{
		fileStream.Seek(0, SeekOrigin.Begin);

		byte[] riff = Encoding.UTF8.GetBytes("RIFF");
		fileStream.Write(riff, 0, 4);

        // This size excludes the 8 bytes of the "RIFF" id and the size field itself.
        byte[] chunkSize = BitConverter.GetBytes(length - 8);
        fileStream.Write(chunkSize, 0, 4);

        byte[] wave = Encoding.UTF8.GetBytes("WAVE");
        fileStream.Write(wave, 0, 4);

        byte[] fmt = Encoding.UTF8.GetBytes("fmt ");
        fileStream.Write(fmt, 0, 4);

        // A fmt body of 16 bytes and format 1 mark plain PCM.
        byte[] subChunk1 = BitConverter.GetBytes(16);
        fileStream.Write(subChunk1, 0, 4);
        const ushort one = 1;

        byte[] audioFormat = BitConverter.GetBytes(one);
        fileStream.Write(audioFormat, 0, 2);

        byte[] numChannels = BitConverter.GetBytes(pintChannels);
        fileStream.Write(numChannels, 0, 2);

        byte[] sampleRate = BitConverter.GetBytes(pintOutputRate);
        fileStream.Write(sampleRate, 0, 4);

        byte[] byteRate = BitConverter.GetBytes(pintOutputRate * pintChannels * 2);
        // sampleRate * bytesPerSample*number of channels
        fileStream.Write(byteRate, 0, 4);

        // For 44100 Hz stereo, the byte rate is 176400 and a block is 4 bytes.
        ushort blockAlign = (ushort)(pintChannels * 2);
        byte[] blockAlignb = BitConverter.GetBytes(blockAlign);
        fileStream.Write(blockAlignb, 0, 2);

        ushort bitsPerSample = 16;
        byte[] bitsPerSampleb = BitConverter.GetBytes(bitsPerSample);
        fileStream.Write(bitsPerSampleb, 0, 2);

        byte[] datastring = Encoding.UTF8.GetBytes("data");
        fileStream.Write(datastring, 0, 4);

        // This is the sample bytes alone, the length minus the header.
        byte[] subChunk2 = BitConverter.GetBytes(length - headerSize);
        fileStream.Write(subChunk2, 0, 4);
    }

	public float GetEstimatedWavSizeMB(AudioClip clip)
	{
		// The header is left out, so 441000 stereo samples give 1764000 bytes, about 1.68 MB.
		return (clip.samples * clip.channels * 2) / 1024.0f / 1024.0f;
	}
}
