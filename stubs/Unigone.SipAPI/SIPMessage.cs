// Stand-in for Unigone.SipAPI (not served): SIPMessage, SIPRequest and SIPResponse. Written from
// the callers (024, 037): a message is its start line, its headers in order and its body; it is
// read by SIPParser and written back by encodeAsBytes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Unigone.SipAPI.Sip.Header;
using Unigone.SipAPI.Sip.InternetData;
using Unigone.SipAPI.Sip.Parser;

namespace Unigone.SipAPI.Sip.Message
{
    public abstract class SIPMessage
    {
        protected readonly List<SIPHeader> headers = new List<SIPHeader>();
        private byte[] content;

        /// <summary>The first header of that name (compared without case), or null.</summary>
        public SIPHeader getHeader(string name)
        {
            foreach (SIPHeader header in headers)
                if (string.Equals(header.getName(), name, StringComparison.OrdinalIgnoreCase))
                    return header;
            return null;
        }

        public IList<SIPHeader> getHeaders()
        {
            return headers;
        }

        public void addHeader(SIPHeader header)
        {
            if (header != null)
                headers.Add(header);
        }

        /// <summary>Adds a header given as "Name: value".</summary>
        public void addHeader(string header)
        {
            int colon = header.IndexOf(':');
            if (colon > 0)
                headers.Add(SIPParser.CreateHeader(header.Substring(0, colon).Trim(), header.Substring(colon + 1).Trim()));
        }

        protected void setHeader(SIPHeader header)
        {
            headers.RemoveAll(h => string.Equals(h.getName(), header.getName(), StringComparison.OrdinalIgnoreCase));
            headers.Add(header);
        }

        public From getFrom() { return getHeader("From") as From; }
        public void setFrom(From from) { setHeader(from); }
        public To getTo() { return getHeader("To") as To; }
        public void setTo(To to) { setHeader(to); }
        public CallID getCallId() { return getHeader("Call-ID") as CallID; }
        public void setCallId(CallID callId) { setHeader(callId); }
        public CSeq getCSeq() { return getHeader("CSeq") as CSeq; }
        public void setCSeq(CSeq cseq) { setHeader(cseq); }
        public void setMaxForwards(MaxForwards maxForwards) { setHeader(maxForwards); }

        /// <summary>Replaces the Via headers by the list given (top first).</summary>
        public void setVia(ArrayList vias)
        {
            int index = headers.FindIndex(h => h.getName() == "Via");
            headers.RemoveAll(h => h.getName() == "Via");
            if (index < 0 || index > headers.Count)
                index = headers.Count;
            foreach (object via in vias)
                headers.Insert(index++, via as SIPHeader ?? new Via(via.ToString()));
        }

        public bool hasContent()
        {
            return content != null && content.Length > 0;
        }

        public byte[] getRawContent()
        {
            return content;
        }

        public string getContent()
        {
            return content == null ? null : Encoding.UTF8.GetString(content);
        }

        public void setContent(string text, ContentType contentType)
        {
            setContent(text == null ? null : Encoding.UTF8.GetBytes(text), contentType);
        }

        public void setContent(byte[] data, ContentType contentType)
        {
            content = data;
            if (contentType != null)
                setHeader(contentType);
        }

        protected abstract string getFirstLine();

        /// <summary>Start line, headers, a Content-Length matching the body, an empty line, the body.</summary>
        public byte[] encodeAsBytes()
        {
            StringBuilder text = new StringBuilder(getFirstLine()).Append("\r\n");
            foreach (SIPHeader header in headers)
                if (!string.Equals(header.getName(), "Content-Length", StringComparison.OrdinalIgnoreCase))
                    text.Append(header.getName()).Append(": ").Append(header.getValue()).Append("\r\n");
            text.Append("Content-Length: ").Append(content == null ? 0 : content.Length).Append("\r\n\r\n");
            byte[] head = Encoding.UTF8.GetBytes(text.ToString());
            if (content == null)
                return head;
            byte[] data = new byte[head.Length + content.Length];
            head.CopyTo(data, 0);
            content.CopyTo(data, head.Length);
            return data;
        }

        public override string ToString()
        {
            return Encoding.UTF8.GetString(encodeAsBytes());
        }
    }

    public class SIPRequest : SIPMessage
    {
        private string method;
        private GenericURI requestURI;

        public string getMethod() { return method; }
        public void setMethod(string method) { this.method = method; }
        public GenericURI getRequestURI() { return requestURI; }
        public void setRequestURI(GenericURI uri) { requestURI = uri; }

        protected override string getFirstLine()
        {
            return method + " " + requestURI + " SIP/2.0";
        }

        /// <summary>A response to this request: same Via, From, To, Call-ID and CSeq headers.</summary>
        public SIPResponse createResponse(int statusCode)
        {
            SIPResponse response = new SIPResponse();
            response.setStatusCode(statusCode);
            foreach (SIPHeader header in headers)
            {
                string name = header.getName();
                if (name == "Via" || name == "From" || name == "To" || name == "Call-ID" || name == "CSeq")
                    response.addHeader(SIPParser.CreateHeader(name, header.getValue()));
            }
            return response;
        }
    }

    public class SIPResponse : SIPMessage
    {
        private int statusCode;
        private string reasonPhrase;

        public int getStatusCode() { return statusCode; }

        public void setStatusCode(int statusCode)
        {
            this.statusCode = statusCode;
            reasonPhrase = ReasonPhrase(statusCode);
        }

        public string getReasonPhrase() { return reasonPhrase; }
        public void setReasonPhrase(string reasonPhrase) { this.reasonPhrase = reasonPhrase; }

        protected override string getFirstLine()
        {
            return "SIP/2.0 " + statusCode + " " + reasonPhrase;
        }

        private static string ReasonPhrase(int code)
        {
            switch (code)
            {
                case 100: return "Trying";
                case 180: return "Ringing";
                case 200: return "OK";
                case 202: return "Accepted";
                case 400: return "Bad Request";
                case 404: return "Not Found";
                case 480: return "Temporarily Unavailable";
                case 481: return "Call/Transaction Does Not Exist";
                case 486: return "Busy Here";
                case 500: return "Server Internal Error";
                case 504: return "Server Time-out";
                default: return code < 300 ? "OK" : "Error";
            }
        }
    }

    /// <summary>Method names of SIP requests.</summary>
    public static class Request
    {
        public const string INVITE = "INVITE";
        public const string ACK = "ACK";
        public const string BYE = "BYE";
        public const string INFO = "INFO";
    }
}
