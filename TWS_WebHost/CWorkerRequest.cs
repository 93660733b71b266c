/*
 * Adapts one HttpListener request to the SimpleWorkerRequest interface so
 * HttpRuntime.ProcessRequest can run it. The constructor reads everything it needs up front: it
 * splits the unescaped path into file path and path info and copies the whole body into memory.
 * System.Web then pulls the request through the Get overrides and pushes the response through the
 * Send overrides, which write straight into the listener's response. EndOfRequest closes that
 * response, and with it the exchange with the client.
 */
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;

namespace TWS_WebHost
{
    /// <summary>
    /// One request of the HttpListener handed to System.Web: request line, headers and body of the
    /// listener's context in; status, headers and body of the response out. The path splits after
    /// its first segment holding a dot: /tws/SelraLin/SelraLin.asmx/TWS_GetVersion is the file
    /// /tws/SelraLin/SelraLin.asmx with the path info /TWS_GetVersion.
    /// </summary>
    internal class CWorkerRequest : SimpleWorkerRequest
    {
        /// <summary>
        /// Group 1 is the shortest prefix ending in a segment that holds a dot, and group 2 is the
        /// rest if any: "/tws/a.b/c.d/e" gives "/tws/a.b" and "/c.d/e"; "/tws/" has no dot, so the
        /// match fails.
        /// </summary>
        private static readonly Regex FILE_AND_PATH_INFO = new Regex(@"^(.*?/[^/]*\.[^/]*)(/.*)?$");

        private readonly HttpListenerContext _context;
        private readonly string _filePath;
        private readonly string _pathInfo;
        private readonly byte[] _body;

        /// <summary>
        /// The base gets an empty page and the query without its '?', and its writer is
        /// TextWriter.Null, since the Send overrides below write to the listener response instead.
        /// </summary>
        public CWorkerRequest(HttpListenerContext context)
            : base(string.Empty, context.Request.Url.Query.TrimStart('?'), TextWriter.Null)
        {
            _context = context;
            // The split works on the unescaped path, so %2E counts as a dot here, while GetRawUrl
            // still gives the escaped form.
            string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath);
            Match match = FILE_AND_PATH_INFO.Match(path);
            _filePath = match.Success ? match.Groups[1].Value : path;
            // An absent group 2 has an empty Value, so a path with no trailing part gets empty
            // path info, as does a failed match.
            _pathInfo = match.Success ? match.Groups[2].Value : string.Empty;
            // The body is read in full before System.Web runs; an empty body gives a zero-length
            // array.
            using (MemoryStream body = new MemoryStream())
            {
                context.Request.InputStream.CopyTo(body);
                _body = body.ToArray();
            }
        }

        public override string GetUriPath() { return _filePath + _pathInfo; }
        public override string GetFilePath() { return _filePath; }
        public override string GetPathInfo() { return _pathInfo; }
        public override string GetFilePathTranslated() { return MapPath(_filePath); }
        public override string GetRawUrl() { return _context.Request.RawUrl; }
        public override string GetHttpVerbName() { return _context.Request.HttpMethod; }
        /// <summary>
        /// ProtocolVersion is a Version, so 1.1 gives "HTTP/1.1".
        /// </summary>
        public override string GetHttpVersion() { return "HTTP/" + _context.Request.ProtocolVersion; }
        public override string GetRemoteAddress() { return _context.Request.RemoteEndPoint.Address.ToString(); }
        public override int GetRemotePort() { return _context.Request.RemoteEndPoint.Port; }
        public override string GetLocalAddress() { return _context.Request.LocalEndPoint.Address.ToString(); }
        public override int GetLocalPort() { return _context.Request.LocalEndPoint.Port; }
        public override string GetServerName() { return _context.Request.Url.Host; }

        public override string GetKnownRequestHeader(int index)
        {
            return _context.Request.Headers[GetKnownRequestHeaderName(index)];
        }

        public override string GetUnknownRequestHeader(string name)
        {
            return _context.Request.Headers[name];
        }

        /// <summary>
        /// Only headers that have no known index are listed here; System.Web reads the known ones
        /// through GetKnownRequestHeader.
        /// </summary>
        public override string[][] GetUnknownRequestHeaders()
        {
            var headers = new System.Collections.Generic.List<string[]>();
            foreach (string name in _context.Request.Headers.AllKeys)
                if (GetKnownRequestHeaderIndex(name) < 0)
                    headers.Add(new[] { name, _context.Request.Headers[name] });
            return headers.ToArray();
        }

        public override byte[] GetPreloadedEntityBody() { return _body; }
        public override int GetPreloadedEntityBodyLength() { return _body.Length; }
        public override int GetTotalEntityBodyLength() { return _body.Length; }
        /// <summary>
        /// With the whole body preloaded, nothing is left to read, so ReadEntityBody returns 0.
        /// </summary>
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }
        public override int ReadEntityBody(byte[] buffer, int size) { return 0; }

        public override void SendStatus(int statusCode, string statusDescription)
        {
            _context.Response.StatusCode = statusCode;
            _context.Response.StatusDescription = statusDescription;
        }

        public override void SendKnownResponseHeader(int index, string value)
        {
            // Known headers go by name through the same switch, so Content-Type and Content-Length
            // set listener properties whichever way they arrive.
            SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
        }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            // The listener writes the framing headers itself from these properties.
            switch (name.ToLowerInvariant())
            {
                // long.Parse throws on a value that is not a whole number.
                case "content-length": _context.Response.ContentLength64 = long.Parse(value); break;
                case "content-type": _context.Response.ContentType = value; break;
                case "transfer-encoding": _context.Response.SendChunked = value.IndexOf("chunked", StringComparison.OrdinalIgnoreCase) >= 0; break;
                // These four are dropped, so no value from System.Web is appended for them.
                case "connection": case "keep-alive": case "server": case "date": break;
                default: _context.Response.AppendHeader(name, value); break;
            }
        }

        public override void SendResponseFromMemory(byte[] data, int length)
        {
            _context.Response.OutputStream.Write(data, 0, length);
        }

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (FileStream file = File.OpenRead(filename))
                SendResponseFromStream(file, offset, length);
        }

        public override void SendResponseFromFile(IntPtr handle, long offset, long length)
        {
            // ownsHandle is false, so disposing the FileStream leaves the caller's handle open.
            using (FileStream file = new FileStream(new Microsoft.Win32.SafeHandles.SafeFileHandle(handle, false), FileAccess.Read))
                SendResponseFromStream(file, offset, length);
        }

        private void SendResponseFromStream(Stream stream, long offset, long length)
        {
            // A negative length means up to the end: stream length 1000, offset 200 gives 800
            // bytes.
            if (length < 0) length = stream.Length - offset;
            byte[] data = new byte[length];
            stream.Seek(offset, SeekOrigin.Begin);
            int read = 0;
            while (read < length)
            {
                int n = stream.Read(data, read, (int)length - read);
                // A stream that ends early stops the loop, and only the bytes read are sent.
                if (n <= 0) break;
                read += n;
            }
            SendResponseFromMemory(data, read);
        }

        public override void FlushResponse(bool finalFlush) { _context.Response.OutputStream.Flush(); }
        /// <summary>
        /// Closing the response sends what remains and ends the exchange with the client.
        /// </summary>
        public override void EndOfRequest() { _context.Response.Close(); }
    }
}
