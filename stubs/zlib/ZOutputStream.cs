// Stand-in for zlib.net's ZOutputStream (namespace zlib): bytes written are zlib-inflated into the
// output stream on Flush/Close, handing on to System.IO.Compression.ZLibStream. Not zlib.net's code.
using System;
using System.IO;
using System.IO.Compression;

namespace zlib
{
    public class ZOutputStream : Stream
    {
        private readonly Stream output;
        private MemoryStream pending = new MemoryStream();

        public ZOutputStream(Stream output)
        {
            this.output = output;
        }

        public override bool CanRead => false;
        public override bool CanSeek => false;
        public override bool CanWrite => true;
        public override long Length => throw new NotSupportedException();
        public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

        public override void Write(byte[] buffer, int offset, int count)
        {
            pending.Write(buffer, offset, count);
        }

        // Inflates what was written since the last flush (a whole zlib stream) into the output.
        public override void Flush()
        {
            if (pending.Length == 0) return;
            pending.Position = 0;
            MemoryStream data = pending;
            pending = new MemoryStream();
            using (ZLibStream z = new ZLibStream(data, CompressionMode.Decompress))
                z.CopyTo(output);
            output.Flush();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Flush();
            base.Dispose(disposing);
        }

        public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();
    }
}
