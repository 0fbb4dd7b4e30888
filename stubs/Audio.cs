// Part of the engine stand-in: audio. WWW reads local files, GetAudioClip decodes PCM WAV, an
// AudioSource's playhead advances with the frames (no sound is played) and its spectrum is a real DFT.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum FFTWindow { Rectangular, Hamming, Hanning, Blackman, BlackmanHarris }

	public class AudioClip : Object
	{
		internal float[] mData;
		public int samples { get; private set; }
		public int frequency { get; private set; }
		public int channels { get; private set; }
		public float length { get { return samples / (float)frequency; } }
		public bool isReadyToPlay { get { return true; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip c = new AudioClip();
			c.name = name;
			c.samples = lengthSamples;
			c.channels = channels;
			c.frequency = frequency;
			c.mData = new float[lengthSamples * channels];
			return c;
		}
	}

	public class WWW
	{
		string mUrl;
		byte[] mBytes;
		public string error { get; private set; }
		public bool isDone { get; private set; }

		public WWW(string url)
		{
			mUrl = url;
			try { mBytes = File.ReadAllBytes(url.StartsWith("file://") ? url.Substring(7) : url); }
			catch (Exception e) { error = e.Message; }
			isDone = true;
		}

		public void Dispose() { mBytes = null; }

		public AudioClip GetAudioClip(bool threeD, bool stream)
		{
			byte[] b = mBytes;
			if (b == null || b.Length < 12 || Encoding.ASCII.GetString(b, 0, 4) != "RIFF" || Encoding.ASCII.GetString(b, 8, 4) != "WAVE")
				return null;
			int format = 0, channels = 0, rate = 0, bits = 0;
			for (int p = 12; p + 8 <= b.Length; )
			{
				string id = Encoding.ASCII.GetString(b, p, 4);
				long size = BitConverter.ToUInt32(b, p + 4);
				p += 8;
				if (id == "fmt " && size >= 16 && p + 16 <= b.Length)
				{
					format = BitConverter.ToInt16(b, p);
					channels = BitConverter.ToInt16(b, p + 2);
					rate = BitConverter.ToInt32(b, p + 4);
					bits = BitConverter.ToInt16(b, p + 14);
				}
				else if (id == "data")
				{
					if (format != 1 || channels < 1 || channels > 2 || (bits != 8 && bits != 16) || rate <= 0)
						return null;
					int n = (int)Math.Min(size, b.Length - p) / (bits / 8 * channels);
					AudioClip c = AudioClip.Create(Path.GetFileNameWithoutExtension(mUrl), n, channels, rate, stream);
					for (int i = 0; i < n * channels; i++)
						c.mData[i] = bits == 8 ? (b[p + i] - 128) / 128f : BitConverter.ToInt16(b, p + 2 * i) / 32768f;
					return c;
				}
				p = (int)Math.Min(b.Length, p + size + (size & 1));
			}
			return null;
		}
	}

	public class AudioSource : Behaviour
	{
		static List<AudioSource> sAll = new List<AudioSource>();
		// a0 - a1 cos x + a2 cos 2x - a3 cos 3x, by FFTWindow
		static readonly double[][] sWindows = {
			new double[] { 1, 0, 0, 0 }, new double[] { 0.54, 0.46, 0, 0 }, new double[] { 0.5, 0.5, 0, 0 },
			new double[] { 0.42, 0.5, 0.08, 0 }, new double[] { 0.35875, 0.48829, 0.14128, 0.01168 } };
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public float time;
		public bool isPlaying { get; private set; }
		bool mPaused;

		public AudioSource() { sAll.Add(this); }

		public void Play()
		{
			if (!mPaused) time = 0;
			mPaused = false;
			isPlaying = true;
		}

		public void Pause()
		{
			mPaused |= isPlaying;
			isPlaying = false;
		}

		public void Stop()
		{
			isPlaying = mPaused = false;
			time = 0;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale = 1) { }

		// Magnitude of a DFT over 2*samples.Length samples of the channel from the playhead (wrapping
		// round the clip), times volume, divided by the window's sum: a full-scale sine of frequency f
		// reads about 0.5 at bin k = f * 2 * samples.Length / clip.frequency.
		public void GetSpectrumData(float[] samples, int channel, FFTWindow window)
		{
			Array.Clear(samples, 0, samples.Length);
			if (!isPlaying || clip == null) return;
			int n = 2 * samples.Length, start = (int)(time * clip.frequency);
			double[] a = sWindows[(int)window], x = new double[n];
			double sum = 0;
			for (int i = 0; i < n; i++)
			{
				double t = 2 * Math.PI * i / (n - 1), w = a[0] - a[1] * Math.Cos(t) + a[2] * Math.Cos(2 * t) - a[3] * Math.Cos(3 * t);
				sum += w;
				x[i] = w * clip.mData[(start + i) % clip.samples * clip.channels + channel];
			}
			for (int k = 0; k < samples.Length; k++)
			{
				double re = 0, im = 0;
				for (int i = 0; i < n; i++)
				{
					double t = 2 * Math.PI * k * i / n;
					re += x[i] * Math.Cos(t);
					im -= x[i] * Math.Sin(t);
				}
				samples[k] = (float)(volume * Math.Sqrt(re * re + im * im) / sum);
			}
		}

		public static void StepAll(float seconds)
		{
			sAll.RemoveAll(s => s == null);
			foreach (AudioSource s in sAll)
			{
				if (!s.isPlaying || s.clip == null) continue;
				s.time += seconds;
				if (s.time < s.clip.length) continue;
				if (s.loop) s.time %= s.clip.length;
				else s.Stop();
			}
		}
	}
}
