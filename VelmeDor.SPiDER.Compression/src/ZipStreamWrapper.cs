using System;
using System.IO;

namespace VelmeDor.SPiDER.Compression
{
    /// <summary>
    /// Write-only stream that the ZipArchive writes through. The wrapped stream (an HTTP response
    /// stream) can neither seek nor tell its position, so the wrapper passes writes on and counts
    /// the bytes itself.
    /// </summary>
    internal sealed class ZipStreamWrapper : Stream
    {
        private Stream _BaseStream;
        private long _Position;

        public ZipStreamWrapper(Stream baseStream)
        {
            _BaseStream = baseStream;
        }

        public override bool CanRead
        {
            get { return false; }
        }
        public override bool CanSeek
        {
            get { return false; }
        }
        public override bool CanWrite
        {
            get { return true; }
        }
        public override long Length
        {
            get { return _Position; }
        }
        public override long Position
        {
            get { return _Position; }
            set { throw new NotSupportedException(); }
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            _BaseStream.Write(buffer, offset, count);
            _Position += count;
        }
        public override void Flush()
        {
            _BaseStream.Flush();
        }
        public override int Read(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }
        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }
        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _BaseStream.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
