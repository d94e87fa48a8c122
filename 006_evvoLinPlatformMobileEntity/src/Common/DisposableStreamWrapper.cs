/*
 * Ties the lifetime of an HTTP response to the stream read from it, so whoever receives only the
 * stream closes both. Every Stream member forwards to the inner stream unchanged, and only
 * disposal adds the response.
 */
using System;
using System.IO;
using System.Net;

namespace evvoLin.Platform.Common.BL
{
    /// <summary>
    /// Reads through to the wrapped stream and, when disposed, disposes both that stream and the
    /// HTTP response it came from, so a caller holding only the stream frees the connection.
    /// </summary>
    public class DisposableStreamWrapper : Stream
    {
        /// <summary>
        /// The stream that every member forwards to. CanSeek, Length and Position report its
        /// answers, so the limits of a network stream pass through to callers.
        /// </summary>
        private readonly Stream stream;
        /// <summary>
        /// This response is kept only so that Dispose can close it along with the stream.
        /// </summary>
        private readonly HttpWebResponse response;

        public DisposableStreamWrapper(Stream stream, HttpWebResponse response)
        {
            this.stream = stream;
            this.response = response;
        }

        public override bool CanRead { get { return stream.CanRead; } }
        public override bool CanSeek { get { return stream.CanSeek; } }
        public override bool CanWrite { get { return stream.CanWrite; } }
        public override long Length { get { return stream.Length; } }

        public override long Position
        {
            get { return stream.Position; }
            set { stream.Position = value; }
        }

        public override void Flush()
        {
            stream.Flush();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return stream.Read(buffer, offset, count);
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            return stream.Seek(offset, origin);
        }

        public override void SetLength(long value)
        {
            stream.SetLength(value);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            stream.Write(buffer, offset, count);
        }

        /// <summary>
        /// Both are disposed only when disposing is true, that is from Dispose or Close; a
        /// finalizer call leaves them alone, as finalizers must not touch other managed objects.
        /// The stream goes before the response it came from.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                stream.Dispose();
                response.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
