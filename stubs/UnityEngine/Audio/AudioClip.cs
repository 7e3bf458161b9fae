// Stand-in for Unity's audio (UnityEngine): a clip whose length comes from a WAV file's header. Not Unity's code.
using System.IO;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>
        /// Only length is read: the data chunk's size over the fmt byte rate, or 0 when fmt is
        /// missing or comes later.
        /// </summary>
        internal static AudioClip FromWavFile(string path)
        {
            var clip = new AudioClip { name = Path.GetFileNameWithoutExtension(path) };
            using (var r = new BinaryReader(File.OpenRead(path)))
            {
                r.ReadBytes(12); // "RIFF", size, "WAVE"
                int byteRate = 0;
                while (r.BaseStream.Position + 8 <= r.BaseStream.Length)
                {
                    string id = new string(r.ReadChars(4));
                    int size = r.ReadInt32();
                    long next = r.BaseStream.Position + size + (size & 1);
                    if (id == "fmt ") { r.ReadBytes(8); byteRate = r.ReadInt32(); }
                    else if (id == "data" && byteRate > 0) { clip.length = (float)size / byteRate; break; }
                    r.BaseStream.Position = next;
                }
            }
            return clip;
        }
    }
}
