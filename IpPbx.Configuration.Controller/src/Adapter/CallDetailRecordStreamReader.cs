/*
 * Exposes a sequence of call detail records as a read-only, forward-only byte stream, encoded as
 * UTF-8 text in either CSV or JSON array form. The constructor queues the opening text, which is
 * the CSV header line or the JSON opening bracket. Each Read then copies bytes from the current
 * encoded line and calls GetNextLine to encode the next record whenever that line is used up. A
 * one-record look-ahead decides whether a JSON record is followed by a comma or by the closing
 * bracket. Disposing the stream disposes both the record enumerator and the database context.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Text;
using IpPbx.Configuration.Controller.Common;
using IpPbx.Configuration.Model.Entities;
using Newtonsoft.Json;
using SWConfigDataSharedLib.Tracing;

namespace IpPbx.Configuration.Controller.Adapter
{

    public class CallDetailRecordStreamReader : System.IO.Stream
    {
        static STraceInfo ClassTrace = new STraceInfo(TraceModules.CfgS, typeof(CallDetailRecordStreamReader));

        private readonly IEnumerator<CallDetailRecord> _enumerator;
        private readonly IpPbxContext _context;
        private readonly ResponseType _responseType;
        private readonly int _formatVersion;
        private readonly Action<int> _logDownloadedEntries;
        private bool _eof;
        /// <summary>
        /// Bytes of the line being handed out; once Read has copied all of them, the next line is
        /// produced.
        /// </summary>
        private byte[] _curLine;
        private int _curLinePos;
        private int _totalLineCount;
        /// <summary>
        /// Record already taken from the enumerator by the look-ahead but not yet encoded; null
        /// means the enumerator must be advanced first.
        /// </summary>
        private CallDetailRecord _nextRecord;
        private bool _disposed;

        public CallDetailRecordStreamReader(IpPbxContext context, IEnumerable<CallDetailRecord> input, ResponseType responseType, int formatVersion, Action<int> logDownloadedEntries)
        {
            _enumerator = input.GetEnumerator();
            _context = context;
            _responseType = responseType;
            _formatVersion = formatVersion;
            _logDownloadedEntries = logDownloadedEntries;
            switch (responseType)
            {
                case ResponseType.Csv:
                    _curLine = Encoding.UTF8.GetBytes(CallDetailRecord.GetCsvHeaderLine(formatVersion));
                    return;

                // The first record is fetched here so that an empty input yields a complete empty
                // array; otherwise that record becomes the look-ahead for GetNextLine.
                case ResponseType.Json:
                    if (_enumerator.MoveNext())
                    {
                        _curLine = Encoding.UTF8.GetBytes("[\r\n");
                        _nextRecord = _enumerator.Current;
                    }
                    else
                    {
                        _curLine = Encoding.UTF8.GetBytes("[]\r\n");
                    }
                    return;
            }
        }

        private void GetNextLine()
        {
            if (_eof)
            {
                return; // we can do nothing else except return
            }

            bool isLastRecord = true;
            string str;
            CallDetailRecord entry = _nextRecord;
            if (entry == null)
            {
                _eof = !_enumerator.MoveNext();
                if (_eof)
                {
                    // read past end, nothing else to read
                    return;
                }
                entry = _enumerator.Current;
            }

            // A null item in the input ends the output just as the end of the sequence does.
            if (entry == null)
            {
                _eof = true;
                return;
            }

            // now we know for sure that the current record exists,
            // so we can find if the current entry is not the last one by checking if can move to the next one
            if (_enumerator.MoveNext())
            {
                _nextRecord = _enumerator.Current;
            }
            else
            {
                // With no record left, the JSON text ends with the closing bracket rather than a
                // comma, so two records give "[", then record 1 and ",", then record 2 and "]".
                isLastRecord = false;
                _nextRecord = null;
            }

            // Counts encoded records, which is the figure later passed to the download callback;
            // the CSV header and the JSON brackets are not counted.
            _totalLineCount++;
            if (_responseType == ResponseType.Csv)
            {
                str = entry.GetCsvLine(_formatVersion) + "\r\n";
            }
            else if (isLastRecord)
            {
                // A record followed by another one ends with a comma separator, and dates are
                // written in local time.
                str = JsonConvert.SerializeObject(entry,
                    new JsonSerializerSettings { DateTimeZoneHandling = DateTimeZoneHandling.Local })
                    + "\r\n,\r\n";
            }
            else
            {
                str = JsonConvert.SerializeObject(entry,
                    new JsonSerializerSettings { DateTimeZoneHandling = DateTimeZoneHandling.Local })
                    + "\r\n]\r\n";
            }

            _curLine = Encoding.UTF8.GetBytes(str);
            _curLinePos = 0;
        }

        public override bool CanRead => true;
        public override bool CanWrite => false;
        public override bool CanSeek => false;
        public override void Flush()
        {
        }

        /// <summary>
        /// Length is never assigned, so it reads as 0; Position is stored, but Read neither reads
        /// nor updates it, and Seek moves nothing.
        /// </summary>
        public override long Length { get; }
        public override long Position { get; set; }
        public override long Seek(long offset, System.IO.SeekOrigin origin)
        {
            return 0;
        }

        public override void SetLength(long value)
        {
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            ClassTrace.Trace(nameof(Read), "offset: {0}, count: {1}", offset, count);

            if (_disposed)
            {
                throw new ObjectDisposedException("The stream has been disposed.");
            }

            if (count == 0)
            {
                return 0; // EOF
            }

            int toBeRead = 0;
            // Copies at most what fits after offset, so count 4096 with a 100-byte buffer and
            // offset 90 copies up to 10 bytes.
            int canBeRead = Math.Min(count, buffer.Length - offset);
            while (toBeRead < canBeRead)
            {
                // A used-up line triggers encoding of the next record; _curLine stays null only
                // for a response type that matched neither case in the constructor.
                if (_curLine == null || _curLinePos == _curLine.Length)
                {
                    GetNextLine();
                }

                // Reaching the end reports the record count through the callback and returns the
                // bytes copied so far; a later Read reports it again and returns 0.
                if (_eof)
                {
                    // nothing else to read, standard EOF
                    _logDownloadedEntries?.Invoke(_totalLineCount);
                    return toBeRead;
                }

                int remaining = canBeRead - toBeRead;
                int available = _curLine.Length - _curLinePos;
                int toRead = Math.Min(remaining, available);
                Buffer.BlockCopy(_curLine, _curLinePos, buffer, offset, toRead);
                offset += toRead;
                _curLinePos += toRead;
                toBeRead += toRead;
            }

            if (_eof)
            {
                _logDownloadedEntries?.Invoke(_totalLineCount);
            }

            return toBeRead;
        }

        /// <summary>
        /// The stream owns the context it was given, so the context must stay open while the stream
        /// is read; the flag makes repeated Dispose calls do nothing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                ClassTrace.Trace(nameof(Dispose), "disposing: {0}", disposing);
                _enumerator.Dispose();
                _context.Dispose();
                base.Dispose(disposing);
                _disposed = true;
            }
        }
    }
}
