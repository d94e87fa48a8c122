/*
 * Stream copy overloads chosen by the static types of source and destination. They cover a general
 * buffered read loop, a MemoryStream source written straight from its buffer, and a MemoryStream
 * destination filled in place.
 */
using System;
using System.IO;

namespace evvoLin.Platform.Updater.Extensions
{
    public static class StreamExtensions
    {
        public static void CopyTo(this Stream src, Stream dest)
        {
            // A seekable source caps the buffer at the bytes left, up to 8 KB; for example, 100
            // bytes remaining gives a 100-byte buffer.
            var bufSize = src.CanSeek
             ? (int)Math.Min(src.Length - src.Position, 0x2000)
             : 0x2000;
            var buf = new byte[bufSize];
            int n;
            do
            {
                n = src.Read(buf, 0, buf.Length);
                dest.Write(buf, 0, n);
            } while (n != 0);
        }

        public static void CopyTo(this MemoryStream src, Stream dest)
        {
            dest.Write(src.GetBuffer(), (int)src.Position,
              (int)(src.Length - src.Position));
        }

        public static void CopyTo(this Stream src, MemoryStream dest)
        {
            if (src.CanSeek)
            {
                var pos = (int)dest.Position;
                // The destination is sized to its current position plus the source bytes left, and
                // reads fill its buffer from that position until the gap closes.
                int length = (int)(src.Length - src.Position) + pos;
                dest.SetLength(length);

                while (pos < length)
                    pos += src.Read(dest.GetBuffer(), pos, length - pos);
            }
            else
                CopyTo(src, (Stream)dest);
        }
    }
}
