// Stand-in for the Unity engine: sound holds state only, there is no sound device. A source plays its
// clip for the clip's length on the player's clock; the output and spectrum data are computed from the
// clip's samples at a 48 kHz output rate. A clip with no samples is silence.
using System;

namespace UnityEngine {
	public enum FFTWindow { Rectangular, Triangle, Hamming, Hanning, Blackman, BlackmanHarris }

	public class AudioClip : Object {
		float[] data = new float[0];
		public int channels { get; private set; }
		public int frequency { get; private set; }
		public int samples { get { return channels == 0 ? 0 : data.Length / channels; } }
		public float length { get { return frequency == 0 ? 0f : (float)samples / frequency; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };
		}

		public bool SetData(float[] values, int offsetSamples) {
			Array.Copy(values, 0, data, offsetSamples * channels, Math.Min(values.Length, data.Length - offsetSamples * channels));
			return true;
		}

		/// <summary>The first channel's sample at a time in seconds, looping over the clip.</summary>
		internal float SampleAt(double seconds) {
			if (samples == 0) return 0f;
			long index = (long)Math.Floor(seconds * frequency) % samples;
			if (index < 0) index += samples;
			return data[index * channels];
		}
	}

	public class AudioListener : Behaviour {
		public static float volume = 1f;
		static bool paused;
		static double pausedAt, pausedTotal;

		public static bool pause {
			get { return paused; }
			set {
				if (paused == value) return;
				paused = value;
				if (paused) pausedAt = Time.realtimeSinceStartup;
				else pausedTotal += Time.realtimeSinceStartup - pausedAt;
			}
		}

		/// <summary>Real time less the time the listener was paused: the clock sound plays on.</summary>
		internal static double Clock {
			get { return (paused ? pausedAt : Time.realtimeSinceStartup) - pausedTotal; }
		}
	}

	public class AudioSource : Behaviour {
		public const int OutputRate = 48000;
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public float pitch = 1f;
		public bool mute;
		bool playing;
		double startClock;
		float startTime;

		public float time {
			get { return playing ? (float)(startTime + (AudioListener.Clock - startClock) * pitch) : startTime; }
			set {
				startTime = value;
				startClock = AudioListener.Clock;
			}
		}

		public bool isPlaying {
			get { return playing && clip != null && (loop || time < clip.length); }
		}

		public void Play() {
			if (isPlaying) startTime = 0f;
			startClock = AudioListener.Clock;
			playing = true;
		}

		public void Stop() {
			playing = false;
			startTime = 0f;
		}

		/// <summary>The last samples played, ending at the play position.</summary>
		public void GetOutputData(float[] samples, int channel) {
			double end = time;
			float gain = mute || !isPlaying ? 0f : volume;
			for (int i = 0; i < samples.Length; i++) {
				samples[i] = clip == null ? 0f : clip.SampleAt(end - (double)(samples.Length - i) / OutputRate) * gain;
			}
		}

		/// <summary>Magnitudes of the last 2N samples through the window: N bins from 0 to half the output rate.</summary>
		public void GetSpectrumData(float[] spectrum, int channel, FFTWindow window) {
			int n = spectrum.Length * 2;
			float[] samples = new float[n];
			GetOutputData(samples, channel);
			double[] re = new double[n], im = new double[n];
			for (int i = 0; i < n; i++) re[i] = samples[i] * Window(window, i, n);
			Fft(re, im);
			for (int i = 0; i < spectrum.Length; i++) spectrum[i] = (float)(Math.Sqrt(re[i] * re[i] + im[i] * im[i]) * 2.0 / n);
		}

		static double Window(FFTWindow window, int i, int n) {
			double x = 2.0 * Math.PI * i / (n - 1);
			switch (window) {
				case FFTWindow.Triangle: return 1.0 - Math.Abs((i - (n - 1) / 2.0) / ((n - 1) / 2.0));
				case FFTWindow.Hamming: return 0.54 - 0.46 * Math.Cos(x);
				case FFTWindow.Hanning: return 0.5 - 0.5 * Math.Cos(x);
				case FFTWindow.Blackman: return 0.42 - 0.5 * Math.Cos(x) + 0.08 * Math.Cos(2 * x);
				case FFTWindow.BlackmanHarris: return 0.35875 - 0.48829 * Math.Cos(x) + 0.14128 * Math.Cos(2 * x) - 0.01168 * Math.Cos(3 * x);
				default: return 1.0;
			}
		}

		static void Fft(double[] re, double[] im) {
			int n = re.Length;
			for (int i = 1, j = 0; i < n; i++) {
				int bit = n >> 1;
				for (; (j & bit) != 0; bit >>= 1) j ^= bit;
				j ^= bit;
				if (i < j) {
					(re[i], re[j]) = (re[j], re[i]);
					(im[i], im[j]) = (im[j], im[i]);
				}
			}
			for (int len = 2; len <= n; len <<= 1) {
				double angle = -2.0 * Math.PI / len;
				for (int i = 0; i < n; i += len) {
					for (int k = 0; k < len / 2; k++) {
						double wr = Math.Cos(angle * k), wi = Math.Sin(angle * k);
						double ur = re[i + k], ui = im[i + k];
						double vr = re[i + k + len / 2] * wr - im[i + k + len / 2] * wi;
						double vi = re[i + k + len / 2] * wi + im[i + k + len / 2] * wr;
						re[i + k] = ur + vr;
						im[i + k] = ui + vi;
						re[i + k + len / 2] = ur - vr;
						im[i + k + len / 2] = ui - vi;
					}
				}
			}
		}
	}
}
