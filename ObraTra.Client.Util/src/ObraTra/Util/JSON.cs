using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace ObraTra.Util
{
    /// <summary>
    /// JSON objects read from and written to a part of a stream, as Serializer does for text. The
    /// part starts at offset; a length of -1 runs to the end of the stream.
    /// </summary>
    public static class JSON
    {
        /// <summary>An empty part gives default(T).</summary>
        public static T DeserializeFromStream<T>(Stream stream, long offset, long length)
        {
            stream.Seek(offset, SeekOrigin.Begin);
            long count = length < 0 ? stream.Length - offset : length;
            byte[] bytes = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(bytes, read, (int)count - read);
                if (n == 0)
                    break;
                read += n;
            }
            return read == 0 ? default(T) : Serializer.Deserialize<T>(Encoding.UTF8.GetString(bytes, 0, read));
        }

        /// <summary>With a length of -1 the stream ends after the written object.</summary>
        public static void SerializeToStream<T>(Stream stream, long offset, T obj, long length)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(Serializer.Serialize(obj));
            stream.Seek(offset, SeekOrigin.Begin);
            stream.Write(bytes, 0, length < 0 ? bytes.Length : (int)System.Math.Min(length, bytes.Length));
            if (length < 0)
                stream.SetLength(offset + bytes.Length);
            stream.Flush();
        }
    }
}
