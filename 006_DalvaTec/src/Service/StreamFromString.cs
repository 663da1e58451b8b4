/*
 * Writes a string into a MemoryStream with StreamWriter's default encoding, then rewinds to
 * position 0 so readers start at the first byte.
 */
using System.IO;

namespace DalvaTec.Service
{
    public class StreamFromString
    {
        public static Stream generate(string s)
        {
            MemoryStream stream = new MemoryStream();
            // The writer is not disposed, because disposing it would also close the returned
            // stream.
            StreamWriter writer = new StreamWriter(stream);
            writer.Write(s);
            writer.Flush();
            stream.Position = 0;
            return stream;
        }
    }
}
