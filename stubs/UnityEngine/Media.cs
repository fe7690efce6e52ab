// Stand-in for the Unity engine (not Unity's code): sound and movies without a device. A clip or a movie knows
// its length from its file; it "plays" for that long in game time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		internal float length;
		public bool isReadyToPlay { get { return true; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			// Only the name and a length in seconds are kept, e.g. 44100 samples at 22050 Hz make
			// 2 seconds; channels, _3D and stream are ignored.
			return new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0 };
		}

		/// <summary>
		/// The samples are dropped and true is returned, where Unity copies them into the clip.
		/// </summary>
		public bool SetData(float[] data, int offsetSamples) { return true; }

		// WAV は見出しから, Ogg は最後のページの位置から長さを出す
		internal static float Length(byte[] b)
		{
			if (b.Length > 12 && Encoding.ASCII.GetString(b, 0, 4) == "RIFF")
			{
				int rate = 0, block = 0;
				for (int i = 12; i + 8 <= b.Length; )
				{
					string id = Encoding.ASCII.GetString(b, i, 4);
					int size = BitConverter.ToInt32(b, i + 4);
					if (id == "fmt ") { rate = BitConverter.ToInt32(b, i + 12); block = BitConverter.ToInt16(b, i + 20); }
					if (id == "data" && rate > 0 && block > 0) return (float)Math.Min(size, b.Length - i - 8) / block / rate;
					i += 8 + size + (size & 1);
				}
				return 0;
			}
			return OggLength(b);
		}

		static float OggLength(byte[] b)
		{
			var rates = new Dictionary<int, (double rate, int shift)>();
			var ends = new Dictionary<int, long>();
			for (int i = 0; i + 27 <= b.Length; )
			{
				if (Encoding.ASCII.GetString(b, i, 4) != "OggS") { i++; continue; }
				long granule = BitConverter.ToInt64(b, i + 6);
				int serial = BitConverter.ToInt32(b, i + 14);
				int segments = b[i + 26], body = i + 27 + segments, size = 0;
				for (int s = 0; s < segments && i + 27 + s < b.Length; s++) size += b[i + 27 + s];
				if (!rates.ContainsKey(serial) && body + 42 <= b.Length)
				{
					string head = Encoding.ASCII.GetString(b, body + 1, 6);
					if (head == "vorbis") rates[serial] = (BitConverter.ToInt32(b, body + 12), 0);
					else if (head == "theora")
					{
						int frn = b[body + 22] << 24 | b[body + 23] << 16 | b[body + 24] << 8 | b[body + 25];
						int frd = b[body + 26] << 24 | b[body + 27] << 16 | b[body + 28] << 8 | b[body + 29];
						int shift = (b[body + 40] & 0x03) << 3 | b[body + 41] >> 5;
						rates[serial] = (frd > 0 ? (double)frn / frd : 0, shift);
					}
				}
				if (granule > 0) ends[serial] = granule;
				i = body + size;
			}
			double length = 0;
			foreach (var e in ends)
				if (rates.TryGetValue(e.Key, out var r) && r.rate > 0)
				{
					long units = r.shift > 0 ? (e.Value >> r.shift) + (e.Value & ((1L << r.shift) - 1)) : e.Value;
					length = Math.Max(length, units / r.rate);
				}
			return (float)length;
		}
	}

	public sealed class AudioSource : Behaviour
	{
		float started = -1;
		AudioClip current;
		// Unity と同じく, 鳴っている所へ別のクリップを入れると止まる
		public AudioClip clip { get { return current; } set { current = value; started = -1; } }
		public bool loop { get; set; }
		public float volume { get; set; } = 1;
		public bool isPlaying { get { return started >= 0 && clip != null && (loop || Time.time - started < clip.length); } }
		public void Play() { started = Time.time; }
		public void Stop() { started = -1; }
	}

	public sealed class MovieTexture : Texture
	{
		internal float length;
		float started = -1, paused;
		public bool isReadyToPlay { get { return true; } }
		public bool loop { get; set; }
		public bool isPlaying { get { return started >= 0 && (loop || Time.time - started < length); } }
		// Pause は位置を残し, 次の Play はそこから続ける (Stop は頭へ戻す)
		public void Play() { if (!isPlaying) started = Time.time - paused; paused = 0; }
		public void Pause() { if (isPlaying) paused = Time.time - started; started = -1; }
		public void Stop() { started = -1; paused = 0; }
	}

	public class WWW : IDisposable
	{
		readonly string path;

		public WWW(string url)
		{
			// Unity と同じく null の URL でも作れる (読めば空)
			path = url == null ? string.Empty : url.StartsWith("file://") ? url.Substring(7) : url;
			if (path.StartsWith("//")) path = path.Substring(1);
		}

		/// <summary>
		/// A missing file reads as no bytes, so its clip or movie has length 0; Unity's WWW would
		/// report an error instead.
		/// </summary>
		byte[] Bytes() { return File.Exists(path) ? File.ReadAllBytes(path) : new byte[0]; }

		// 読み込みはその場で終わる: isDone はすぐ真、Dispose で放すものはない
		public bool isDone { get { return true; } }
		public void Dispose() { }

		public AudioClip GetAudioClip() { return new AudioClip { name = Path.GetFileName(path), length = AudioClip.Length(Bytes()) }; }
		public MovieTexture GetMovieTexture() { return new MovieTexture { name = Path.GetFileName(path), length = AudioClip.Length(Bytes()) }; }

		public Texture2D texture
		{
			get
			{
				var t = new Texture2D(1, 1);
				t.LoadImage(Bytes());
				return t;
			}
		}
	}
}
