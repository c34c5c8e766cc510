// A replacement for the AudioDecoder library, which can't be had. It offers only what the program
// uses (Mp3Stream and PcmToWaveConverter.GetWave) and decodes with NLayer, a managed MP3 decoder.
using System;
using System.IO;

namespace AudioDecoder
{
    /// <summary>
    /// An MP3 file decoded into 16-bit PCM samples.
    /// </summary>
    public class Mp3Stream
    {
        /// <summary>
        /// Decodes the whole file at once and releases it.
        /// </summary>
        /// <param name="path">MP3 file name.</param>
        public Mp3Stream(string path)
        {
            using (NLayer.MpegFile mpegFile = new NLayer.MpegFile(path))
            {
                SampleRate = mpegFile.SampleRate;
                Channels = mpegFile.Channels;
                float[] buffer = new float[4096 * Channels];
                MemoryStream pcm = new MemoryStream();
                BinaryWriter writer = new BinaryWriter(pcm);
                int read;
                while ((read = mpegFile.ReadSamples(buffer, 0, buffer.Length)) > 0)
                {
                    for (int i = 0; i < read; i++)
                    {
                        float sample = Math.Max(-1f, Math.Min(1f, buffer[i]));
                        writer.Write((short) (sample * short.MaxValue));
                    }
                }
                writer.Flush();
                Pcm = pcm.ToArray();
            }
        }

        /// <summary>
        /// Samples per second.
        /// </summary>
        public int SampleRate { get; private set; }

        /// <summary>
        /// Number of channels.
        /// </summary>
        public int Channels { get; private set; }

        /// <summary>
        /// The interleaved samples, 16-bit little-endian.
        /// </summary>
        internal byte[] Pcm { get; private set; }
    }

    /// <summary>
    /// Wraps decoded sound in a WAV file image.
    /// </summary>
    public static class PcmToWaveConverter
    {
        /// <summary>
        /// Returns the bytes of a WAV file (RIFF, PCM 16-bit) holding the decoded sound.
        /// </summary>
        /// <param name="mp3Stream">Decoded MP3.</param>
        public static byte[] GetWave(Mp3Stream mp3Stream)
        {
            byte[] pcm = mp3Stream.Pcm;
            int blockAlign = mp3Stream.Channels * 2;
            MemoryStream wave = new MemoryStream(44 + pcm.Length);
            BinaryWriter writer = new BinaryWriter(wave);
            writer.Write(new char[] { 'R', 'I', 'F', 'F' });
            writer.Write(36 + pcm.Length);
            writer.Write(new char[] { 'W', 'A', 'V', 'E', 'f', 'm', 't', ' ' });
            writer.Write(16);
            writer.Write((short) 1);
            writer.Write((short) mp3Stream.Channels);
            writer.Write(mp3Stream.SampleRate);
            writer.Write(mp3Stream.SampleRate * blockAlign);
            writer.Write((short) blockAlign);
            writer.Write((short) 16);
            writer.Write(new char[] { 'd', 'a', 't', 'a' });
            writer.Write(pcm.Length);
            writer.Write(pcm);
            writer.Flush();
            return wave.ToArray();
        }
    }
}
