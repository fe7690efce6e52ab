// Stand-in for the outside WWUtils.Audio.WAV reader: a 16-bit PCM RIFF file's sample rate, sample count and
// first channel as floats from -1 to 1.
using System;
using System.Text;

namespace WWUtils.Audio
{
	public class WAV
	{
		public float[] LeftChannel { get; private set; }
		public int SampleCount { get; private set; }
		public int Frequency { get; private set; }

		public WAV(byte[] wav)
		{
			int channels = 1;
			for (int i = 12; i + 8 <= wav.Length; )
			{
				string id = Encoding.ASCII.GetString(wav, i, 4);
				int size = BitConverter.ToInt32(wav, i + 4);
				if (id == "fmt ")
				{
					channels = BitConverter.ToInt16(wav, i + 10);
					Frequency = BitConverter.ToInt32(wav, i + 12);
				}
				if (id == "data")
				{
					size = Math.Min(size, wav.Length - i - 8);
					SampleCount = size / 2 / channels;
					LeftChannel = new float[SampleCount];
					for (int s = 0; s < SampleCount; s++)
					{
						LeftChannel[s] = BitConverter.ToInt16(wav, i + 8 + s * 2 * channels) / 32768f;
					}
					return;
				}
				i += 8 + size + (size & 1);
			}
			LeftChannel = new float[0];
		}
	}
}
