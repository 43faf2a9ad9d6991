/*
 * Presents a FileStream as a stream that begins at a fixed byte offset and may end after a given
 * length, translating Position, Length, Read and Seek into that window. Both constructors move the
 * base stream to the offset. Disposing the wrapper disposes the base stream, so the wrapper owns
 * it.
 */
using System;
using System.IO;

namespace VelmeDor.SPiDER.Web.Controllers
{
    internal class PartialFileStream : Stream
    {
        private FileStream _BaseStream;
        private long _Offset;
        /// <summary>
        /// A value of -1 means the window runs to the end of the base file.
        /// </summary>
        private long _Length;

        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                _BaseStream.Dispose();
            }
            base.Dispose(disposing);
        }

        public override bool CanRead
        {
            get { return _BaseStream.CanRead; }
        }
        public override bool CanSeek
        {
            get { return _BaseStream.CanSeek; }
        }
        public override bool CanWrite
        {
            get { return _BaseStream.CanWrite; }
        }
        public override long Length
        {
            // With no fixed length, the rest of the file past the offset is reported, never below
            // -1. For example, a 1000-byte file at offset 200 gives a length of 800.
            get { return (_Length == -1) ? Math.Max(-1, (_BaseStream.Length - _Offset)) : _Length; }
        }
        public override long Position
        {
            get { return _BaseStream.Position - _Offset; }
            set { _BaseStream.Position = value + _Offset; }
        }


        public PartialFileStream(FileStream baseStream, long offset)
        {
            _BaseStream = baseStream;
            _BaseStream.Seek(offset, SeekOrigin.Begin);
            _Offset = offset;
            _Length = -1;
        }

        public PartialFileStream(FileStream baseStream, long offset, long length)
        {
            _BaseStream = baseStream;
            _BaseStream.Seek(offset, SeekOrigin.Begin);
            _Offset = offset;
            _Length = length;
        }

        public override void Flush()
        {
            _BaseStream.Flush();
        }
        public override int Read(byte[] buffer, int offset, int count)
        {
            // Reads are trimmed to what remains of the window. For example, with a length of 100,
            // a position of 90 and a count of 32, at most 10 bytes are read.
            if (Length > -1 && Length - Position < count)
            {
                count = (int)(Length - Position);
            }
            return _BaseStream.Read(buffer, offset, count);
        }
        public override long Seek(long offset, SeekOrigin origin)
        {
            switch (origin)
            {
                case SeekOrigin.Begin:
                    // Negative offsets clamp to the start of the window. The return value is the
                    // base stream's absolute position, not a window-relative one.
                    return _BaseStream.Seek((_Offset + Math.Max(0, offset)), SeekOrigin.Begin);

                case SeekOrigin.End:
                    // Offsets past the end clamp to 0, and the seek is converted to one from the
                    // start. For example, a length of 100 and an offset of -10 lands on window
                    // position 90.
                    return Seek(Length + Math.Min(0, offset), SeekOrigin.Begin);

                default:
                    // Current is passed through unchanged, moving relative to the base stream's
                    // position.
                    return _BaseStream.Seek(offset, origin);
            }
        }
        public override void SetLength(Int64 value)
        {
            // Only the window is resized; the underlying file keeps its length.
            _Length = value;
        }
        public override void Write(Byte[] buffer, Int32 offset, Int32 count)
        {
            // Writes go straight to the base stream, with no window limit applied.
            _BaseStream.Write(buffer, offset, count);
        }
    }
}
