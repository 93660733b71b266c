/*
 * Turns outgoing payloads into frames and cuts incoming bytes back into messages for one
 * connection, as the host's DelimiterType says. Encode builds a whole frame at once. Decode
 * appends each read's bytes to a growing buffer, cuts out every complete message between m_start
 * and m_end, and adds bad or over-long input to the caller's error list instead of throwing. It
 * then moves the leftover bytes to the front. The fields m_skip, m_scan, m_dropToDelimiter and
 * m_resyncing carry over between Decode calls, so a stretch being dropped or searched can span
 * several reads. Compress and Decompress are static GZip helpers the connection applies around the
 * length framing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace TWS_Sockets
{
    /// <summary>
    /// Frames outgoing messages and cuts incoming bytes into messages for one connection, as its
    /// host's DelimiterType says. Not thread-safe: the connection calls Decode from its one
    /// pending read at a time.
    /// </summary>
    internal sealed class MessageFramer
    {
        private const int LengthBytes = 3;
        /// <summary>
        /// Three big-endian length bytes hold at most 0xFFFFFF, so this caps a whole length frame
        /// and is the default message limit.
        /// </summary>
        private const int MaxFrameLength = 0xFFFFFF;
        private static readonly byte[] ZeroTerminator = new byte[] { 0 };

        private readonly DelimiterType m_type;
        private readonly byte[] m_delimiter;
        private readonly int m_maxMessageSize;

        /// <summary>
        /// Unconsumed received bytes lie in m_buffer from m_start up to m_end; the array grows on
        /// demand and never shrinks.
        /// </summary>
        private byte[] m_buffer = new byte[0];
        private int m_start;
        private int m_end;
        // Bytes of an over-long length frame still to be dropped.
        private int m_skip;
        // True while dropping an over-long delimited message up to its delimiter.
        private bool m_dropToDelimiter;
        // Where the next delimiter search starts (delimited framings).
        private int m_scan;
        // True from a bad frame start until the next delimiter: one error per bad stretch.
        private bool m_resyncing;

        public MessageFramer(DelimiterType type, byte[] delimiter, int maxMessageSize)
        {
            m_type = type;
            m_delimiter = delimiter ?? new byte[0];
            // A zero-terminated type always uses a single 0x00, and any other delimited type given
            // no delimiter falls back to it. Only length framing may keep an empty delimiter.
            if (type == DelimiterType.DelimiterString || (type != DelimiterType.DelimiterButeArray && m_delimiter.Length == 0))
            {
                m_delimiter = ZeroTerminator;
            }
            // A limit of zero or less means the 0xFFFFFF frame limit.
            m_maxMessageSize = maxMessageSize > 0 ? maxMessageSize : MaxFrameLength;
        }

        public bool IsLengthFramed
        {
            get { return m_type == DelimiterType.DelimiterButeArray; }
        }

        public byte[] Encode(byte[] payload)
        {
            switch (m_type)
            {
                case DelimiterType.DelimiterButeArray:
                    // Example: a 4-byte delimiter and a 10-byte payload give total 17, written as
                    // 0x00 0x00 0x11 right after the delimiter.
                    int total = m_delimiter.Length + LengthBytes + payload.Length;
                    if (total > MaxFrameLength)
                    {
                        throw new MessageLengthException("Message of " + payload.Length + " bytes does not fit a length frame.");
                    }
                    byte[] frame = new byte[total];
                    Buffer.BlockCopy(m_delimiter, 0, frame, 0, m_delimiter.Length);
                    frame[m_delimiter.Length] = (byte)((total >> 16) & 0xFF);
                    frame[m_delimiter.Length + 1] = (byte)((total >> 8) & 0xFF);
                    frame[m_delimiter.Length + 2] = (byte)(total & 0xFF);
                    Buffer.BlockCopy(payload, 0, frame, m_delimiter.Length + LengthBytes, payload.Length);
                    return frame;
                case DelimiterType.dtEventSocket:
                    return (byte[])payload.Clone();
                default:
                    byte[] tailed = new byte[payload.Length + m_delimiter.Length];
                    Buffer.BlockCopy(payload, 0, tailed, 0, payload.Length);
                    Buffer.BlockCopy(m_delimiter, 0, tailed, payload.Length, m_delimiter.Length);
                    return tailed;
            }
        }

        /// <summary>
        /// Messages and errors are appended in stream order. Compacting at the end keeps the
        /// unconsumed bytes at the front for the next call.
        /// </summary>
        public void Decode(byte[] data, int count, List<byte[]> messages, List<Exception> errors)
        {
            Append(data, count);
            if (m_type == DelimiterType.DelimiterButeArray)
            {
                DecodeLengthFrames(messages, errors);
            }
            else
            {
                DecodeDelimited(messages, errors);
            }
            Compact();
        }

        private void DecodeLengthFrames(List<byte[]> messages, List<Exception> errors)
        {
            int header = m_delimiter.Length + LengthBytes;
            while (true)
            {
                int available = m_end - m_start;
                // An over-long frame is dropped as its bytes come in, possibly over several calls.
                if (m_skip > 0)
                {
                    int dropped = Math.Min(m_skip, available);
                    m_start += dropped;
                    m_skip -= dropped;
                    if (m_skip > 0) return;
                    continue;
                }
                if (available < header)
                {
                    return;
                }
                // Bytes that do not start with the delimiter are skipped up to the next delimiter.
                // m_resyncing makes the whole stretch report a single BadDelimiterException.
                if (!MatchesAt(m_start, m_delimiter))
                {
                    if (!m_resyncing)
                    {
                        errors.Add(new BadDelimiterException("Message delimiter is different from host delimiter."));
                        m_resyncing = true;
                    }
                    int next = IndexOf(m_delimiter, m_start + 1);
                    if (next < 0)
                    {
                        // Keeps the last delimiter-length-minus-one bytes, which may begin a
                        // delimiter split across reads; at least one byte is dropped so the loop
                        // moves on.
                        m_start = Math.Max(m_start + 1, m_end - (m_delimiter.Length - 1));
                        return;
                    }
                    m_start = next;
                    continue;
                }
                m_resyncing = false;
                int length = (m_buffer[m_start + m_delimiter.Length] << 16)
                           | (m_buffer[m_start + m_delimiter.Length + 1] << 8)
                           | m_buffer[m_start + m_delimiter.Length + 2];
                // A length shorter than the header cannot be a frame. The code steps past the
                // delimiter (one byte when the delimiter is empty) and looks again.
                if (length < header)
                {
                    errors.Add(new BadDelimiterException("Message length " + length + " is shorter than its header."));
                    m_start += Math.Max(1, m_delimiter.Length);
                    continue;
                }
                // m_start still points at the delimiter, so m_skip drops the whole frame, header
                // included. For example, with a limit of 65536, a length of 70000 drops 70000
                // bytes.
                if (length > m_maxMessageSize)
                {
                    errors.Add(new MessageLengthException("Message length " + length + " is greater than host maximum message length " + m_maxMessageSize + "."));
                    m_skip = length;
                    continue;
                }
                if (available < length)
                {
                    return;
                }
                // Only the payload is returned, without the delimiter and length bytes.
                messages.Add(Copy(m_start + header, length - header));
                m_start += length;
            }
        }

        private void DecodeDelimited(List<byte[]> messages, List<Exception> errors)
        {
            while (true)
            {
                // m_scan skips bytes already searched in vain, so a long message arriving in
                // pieces is not rescanned from its start each time.
                int from = Math.Max(m_start, m_scan);
                int index = IndexOf(m_delimiter, from);
                if (index < 0)
                {
                    // Backing up by delimiter length minus one still finds a delimiter split
                    // across two reads.
                    m_scan = Math.Max(m_start, m_end - (m_delimiter.Length - 1));
                    // A message that outgrows the limit before its delimiter is reported once. It
                    // is then dropped as it arrives, up to and including its next delimiter.
                    if (!m_dropToDelimiter && m_end - m_start > m_maxMessageSize)
                    {
                        errors.Add(new MessageLengthException("Message is greater than host maximum message length " + m_maxMessageSize + "."));
                        m_dropToDelimiter = true;
                    }
                    if (m_dropToDelimiter)
                    {
                        m_start = m_scan;
                    }
                    return;
                }

                int afterDelimiter = index + m_delimiter.Length;
                // The delimiter ends the dropped message; decoding resumes after it.
                if (m_dropToDelimiter)
                {
                    m_dropToDelimiter = false;
                    m_start = afterDelimiter;
                    m_scan = m_start;
                    continue;
                }

                if (m_type == DelimiterType.dtEventSocket)
                {
                    // The header block is the bytes before the delimiter, and the message is
                    // header, delimiter and body. For example, 80 header bytes, a 2-byte delimiter
                    // and Content-Length 100 give a total of 182.
                    int contentLength = GetContentLength(m_start, index - m_start);
                    int total = afterDelimiter - m_start + contentLength;
                    // What is buffered of the message is dropped now. The rest stays in m_skip,
                    // which Append subtracts from later reads before buffering them.
                    if (contentLength > m_maxMessageSize)
                    {
                        errors.Add(new MessageLengthException("Message body of " + contentLength + " bytes is greater than host maximum message length " + m_maxMessageSize + "."));
                        int inBuffer = Math.Min(total, m_end - m_start);
                        m_skip = total - inBuffer;
                        m_start += inBuffer;
                        m_scan = m_start;
                        SkipPending();
                        continue;
                    }
                    if (m_end - m_start < total)
                    {
                        // Header found, body incomplete: wait, searching again from the same header.
                        m_scan = m_start;
                        return;
                    }
                    messages.Add(Copy(m_start, total));
                    m_start += total;
                }
                else
                {
                    // Consecutive delimiters give no empty message, and the delimiter is never
                    // part of a message.
                    if (index > m_start)
                    {
                        messages.Add(Copy(m_start, index - m_start));
                    }
                    m_start = afterDelimiter;
                }
                m_scan = m_start;
            }
        }

        private void SkipPending()
        {
            int dropped = Math.Min(m_skip, m_end - m_start);
            m_start += dropped;
            m_skip -= dropped;
            m_scan = m_start;
        }

        /// <summary>
        /// Splits the header block into ASCII lines on '\n' (Trim removes a trailing '\r'). It
        /// returns the first positive Content-Length, matching the name case-insensitively. A
        /// missing, non-positive or unparsable value gives 0, a header-only message.
        /// </summary>
        private int GetContentLength(int offset, int count)
        {
            string headers = Encoding.ASCII.GetString(m_buffer, offset, count);
            foreach (string line in headers.Split('\n'))
            {
                int colon = line.IndexOf(':');
                if (colon > 0 && String.Equals(line.Substring(0, colon).Trim(), "Content-Length", StringComparison.OrdinalIgnoreCase))
                {
                    int length;
                    if (Int32.TryParse(line.Substring(colon + 1).Trim(), out length) && length > 0)
                    {
                        return length;
                    }
                }
            }
            return 0;
        }

        private void Append(byte[] data, int count)
        {
            // For the event socket, bytes still owed to an over-long body are discarded before
            // buffering. Length framing buffers them instead and drops them in DecodeLengthFrames.
            if (m_type == DelimiterType.dtEventSocket && m_skip > 0)
            {
                int dropped = Math.Min(m_skip, count);
                m_skip -= dropped;
                if (dropped == count) return;
                byte[] rest = new byte[count - dropped];
                Buffer.BlockCopy(data, dropped, rest, 0, rest.Length);
                data = rest;
                count = rest.Length;
            }
            // Compacting may free enough room; otherwise the buffer at least doubles. For example,
            // a 4096-byte buffer holding 4000 bytes with 1000 more arriving becomes 8192.
            if (m_buffer.Length - m_end < count)
            {
                Compact();
                if (m_buffer.Length - m_end < count)
                {
                    byte[] bigger = new byte[Math.Max(m_buffer.Length * 2, m_end + count)];
                    Buffer.BlockCopy(m_buffer, 0, bigger, 0, m_end);
                    m_buffer = bigger;
                }
            }
            Buffer.BlockCopy(data, 0, m_buffer, m_end, count);
            m_end += count;
        }

        private void Compact()
        {
            if (m_start == 0) return;
            int length = m_end - m_start;
            Buffer.BlockCopy(m_buffer, m_start, m_buffer, 0, length);
            // m_scan shifts with the data so the search resumes at the same byte.
            m_scan = Math.Max(0, m_scan - m_start);
            m_start = 0;
            m_end = length;
        }

        private bool MatchesAt(int offset, byte[] pattern)
        {
            // A pattern running past the buffered bytes never matches, so a partial delimiter at
            // the end is left for the next read.
            if (offset + pattern.Length > m_end) return false;
            for (int i = 0; i < pattern.Length; i++)
            {
                if (m_buffer[offset + i] != pattern[i]) return false;
            }
            return true;
        }

        private int IndexOf(byte[] pattern, int from)
        {
            if (pattern.Length == 0) return -1;
            for (int i = from; i <= m_end - pattern.Length; i++)
            {
                if (m_buffer[i] == pattern[0] && MatchesAt(i, pattern)) return i;
            }
            return -1;
        }

        private byte[] Copy(int offset, int count)
        {
            byte[] result = new byte[count];
            Buffer.BlockCopy(m_buffer, offset, result, 0, count);
            return result;
        }

        /// <summary>
        /// The GZipStream must be disposed before ToArray so it writes its final block and footer;
        /// leaveOpen keeps the MemoryStream readable for that. None returns the same array.
        /// </summary>
        public static byte[] Compress(byte[] payload, CompressionType compressionType)
        {
            if (compressionType == CompressionType.None) return payload;
            using (MemoryStream output = new MemoryStream())
            {
                using (GZipStream zip = new GZipStream(output, CompressionMode.Compress, true))
                {
                    zip.Write(payload, 0, payload.Length);
                }
                return output.ToArray();
            }
        }

        /// <summary>
        /// Corrupt input throws from the GZip reader; the connection reports it and drops that
        /// message.
        /// </summary>
        public static byte[] Decompress(byte[] payload, CompressionType compressionType)
        {
            if (compressionType == CompressionType.None) return payload;
            using (MemoryStream input = new MemoryStream(payload))
            using (GZipStream zip = new GZipStream(input, CompressionMode.Decompress))
            using (MemoryStream output = new MemoryStream())
            {
                zip.CopyTo(output);
                return output.ToArray();
            }
        }
    }
}
