// Stands in for the Xceed compression library (not served). CompressedStream compresses what is written to it
// and decompresses what is read from it, handing the work to the framework's DeflateStream. Its format is raw
// deflate, not the original library's: it only has to agree between copies of this code (the site-to-site sync
// payload and the files the store keeps compressed).
using System;
using System.IO;
using System.IO.Compression;

namespace Xceed.Compression
{
    public class CompressedStream : Stream
    {
        private readonly Stream inner;
        private DeflateStream deflate;

        public CompressedStream(Stream inner)
        {
            if (inner == null)
            {
                throw new ArgumentNullException(nameof(inner));
            }
            this.inner = inner;
        }

        public override bool CanRead => inner.CanRead && (deflate == null || deflate.CanRead);

        public override bool CanWrite => inner.CanWrite && (deflate == null || deflate.CanWrite);

        public override bool CanSeek => false;

        public override long Length => throw new NotSupportedException();

        public override long Position
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            if (deflate == null)
            {
                deflate = new DeflateStream(inner, CompressionMode.Decompress, true);
            }
            return deflate.Read(buffer, offset, count);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            if (deflate == null)
            {
                deflate = new DeflateStream(inner, CompressionMode.Compress, true);
            }
            deflate.Write(buffer, offset, count);
        }

        public override void Flush()
        {
            deflate?.Flush();
        }

        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();

        public override void SetLength(long value) => throw new NotSupportedException();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Closing the deflate stream writes its last block; then the inner stream is closed, as the
                // callers expect of a wrapping stream.
                deflate?.Dispose();
                inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
