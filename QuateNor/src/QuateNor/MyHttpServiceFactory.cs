/*
 * Answers SOAP-over-HTTP calls for two directory operations. MyHttpServiceFactory gives the
 * messaging server a new MyHttpService for each call to CreateClient, and every instance draws its
 * buffers from one static pool. OnRequest chooses the operation from the SOAPAction header and
 * reads the arguments out of the request XML by element name. It then queries a PBX_Directories
 * built for the caller's IP address and wraps the result in a hand-built SOAP envelope, which it
 * sends back as text/xml. Each request is logged with a running sequence number and its elapsed
 * time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Data;
using System.Xml;
using System.Xml.Serialization;
using Griffin.Networking;
using Griffin.Networking.Buffers;
using Griffin.Networking.Messaging;
using Griffin.Networking.Protocol.Http;
using Griffin.Networking.Protocol.Http.Protocol;
using Griffin.Networking.Servers;
using TWS_Factory;
using Telvirex.TWS.Common;

namespace QuateNor
{
    public class MyHttpServiceFactory : IServiceFactory
    {
        #region IServiceFactory Members

        /// <summary>
        /// Returns a fresh handler on every call and does not use the remote endpoint, so no
        /// handler state is shared between calls except the static members of MyHttpService.
        /// </summary>
        public INetworkService CreateClient(EndPoint remoteEndPoint)
        {
            return new MyHttpService();
        }
        #endregion
    }

    public class MyHttpService : HttpService
    {
        /// <summary>
        /// Static, so a single buffer pool is passed to the base constructor of every MyHttpService
        /// instance.
        /// </summary>
        private static readonly BufferSliceStack Stack = new BufferSliceStack(50, 32000);
        #region Constructors

        public MyHttpService()
            : base(Stack)
        {
        }

        #endregion

        /// <summary>
        /// Running counter used only to pair the start and stop log lines of a request; it starts
        /// at 1 and is read and then incremented for each request.
        /// </summary>
        static int rqId = 1;

        #region Overrides of NetworkService

        public override void Dispose()
        {
        }

        #endregion

        #region Overrides of HttpService

        public override void OnRequest(IRequest request)
        {
            DateTime dtStart = DateTime.Now;
            // Takes the current counter value and then advances it, so the first request logs as 1
            // and the next as 2.
            int start = rqId++;
            Console.WriteLine("OnRequest->Start({0})", start);
            // A request with no headers at all gets an empty 200 OK from the else branch below.
            if (request.Headers.Count() > 0)
            {
                // When headers exist but none is SOAPAction, no response is sent and only the stop
                // line is logged.
                if (request.Headers["SOAPAction"] != null)
                {
                    // The action value may arrive wrapped in double quotes and surrounding spaces,
                    // so both are trimmed before it is compared with the case labels.
                    string soapAction = request.Headers["SOAPAction"].Value.Trim().Trim('"');
                    switch (soapAction)
                    {
                        case "http://www.telvirex.fr/GetName":
                            string device, number;
                            device = number = null;
                            int nLenght = request.ContentLength;

                            // Streaming parse: each element start records whether it is Device or
                            // Phone (and clears the marker otherwise), and the next text node is
                            // stored under that name. For example,
                            // <Device>D1</Device><Phone>42</Phone> gives device "D1" and number
                            // "42". If an element appears more than once, the last text wins. A
                            // missing element leaves its variable null.
                            using (XmlReader xreader = XmlReader.Create(request.Body))
                            {
                                string currentIpbxElement = String.Empty;
                                while (xreader.Read())
                                {
                                    switch (xreader.NodeType)
                                    {
                                        case XmlNodeType.Element:
                                            currentIpbxElement = String.Empty;
                                            if (xreader.LocalName == "Device") currentIpbxElement = "Device"; else if (xreader.LocalName == "Phone") currentIpbxElement = "Phone";
                                            break;
                                        case XmlNodeType.Text:
                                            if (currentIpbxElement == "Device") device = xreader.Value; else if (currentIpbxElement == "Phone") number = xreader.Value;
                                            break;
                                    }
                                }
                            }
                            Console.WriteLine("GetName : from {0}, resolve {1}", device, number);

                            PBX_Directories pbxDir = new PBX_Directories(request.RemoteEndPoint.Address.ToString());
                            DataSet res = pbxDir.GetName(device, number, "0", 0);
                            // Each link of the chain is checked so that the log can read columns 3
                            // and 4 of the first row without failing. A null, table-less or
                            // row-less result falls through to the "no result" message.
                            if (res != null && res.Tables != null && res.Tables.Count > 0 && res.Tables[0].Rows != null && res.Tables[0].Rows.Count > 0 && res.Tables[0].Rows[0] != null) Console.WriteLine("GetName : from {0}, resolve {1}, result = {2}", device, number, res.Tables[0].Rows[0][3] + " " + res.Tables[0].Rows[0][4]); else Console.WriteLine("GetName : from {0}, resolve {1}, no result", device, number);

                            IResponse httpResponse = request.CreateResponse(HttpStatusCode.OK, "");

                            XmlWriterSettings settings = new XmlWriterSettings();
                            settings.Indent = true;
                            // The declaration is omitted because the serialized DataSet is written
                            // into the middle of an envelope that already starts with its own
                            // declaration.
                            settings.OmitXmlDeclaration = true;
                            XmlSerializer ser = new XmlSerializer(typeof(DataSet), "www.telvirex.fr");

                            StringBuilder sb = new StringBuilder();
                            if (res != null)
                            {
                                sb.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                                sb.Append("<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">");
                                sb.Append("<soap:Body><GetNameResponse xmlns=\"http://www.telvirex.fr\"><GetNameResult>");
                                // The writer appends to the same StringBuilder after the opening
                                // tags, so the DataSet XML lands inside GetNameResult.
                                XmlWriter writer = XmlWriter.Create(sb, settings);
                                ser.Serialize(writer, res);
                                // Flush is required before the closing tags are appended; without
                                // it, buffered serializer output could end up after them.
                                writer.Flush();
                                sb.Append("</GetNameResult></GetNameResponse></soap:Body></soap:Envelope>");
                            }
                            else
                            {
                                sb.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                                sb.Append("<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">");
                                sb.Append("<soap:Body>");
                                sb.Append("<GetNameResponse xmlns=\"http://www.telvirex.fr\" />");
                                sb.Append("</soap:Body></soap:Envelope>");
                            }
                            byte[] result = Encoding.UTF8.GetBytes(sb.ToString());

                            httpResponse.Body = new MemoryStream();

                            httpResponse.ContentType = "text/xml";
                            httpResponse.Body.Write(result, 0, result.Length);

                            // The body stream is rewound after writing so that Send reads it from
                            // the start rather than from its end.
                            httpResponse.Body.Position = 0;

                            Send(httpResponse);

                            break;
                        case "http://www.telvirex.fr/GetEntryExt":
                            string guid, direction, ssoFilters, ssoChamps, nbMax;
                            guid = direction = ssoFilters = ssoChamps = nbMax = null;
                            nLenght = request.ContentLength;

                            using (XmlReader xreader = XmlReader.Create(request.Body))
                            {
                                string currentIpbxElement = String.Empty;
                                while (xreader.Read())
                                {
                                    switch (xreader.NodeType)
                                    {
                                        case XmlNodeType.Element:
                                            currentIpbxElement = String.Empty;
                                            // Same scheme as the GetName parser, but with five
                                            // element names. The Device element's text is stored
                                            // in direction, and ParamAbo's text in ssoChamps.
                                            if (xreader.LocalName == "Guid") currentIpbxElement = "Guid"; else if (xreader.LocalName == "Device") currentIpbxElement = "Device"; else if (xreader.LocalName == "Filters") currentIpbxElement = "Filters"; else if (xreader.LocalName == "ParamAbo") currentIpbxElement = "ParamAbo"; else if (xreader.LocalName == "nbMax") currentIpbxElement = "nbMax";
                                            break;
                                        case XmlNodeType.Text:
                                            if (currentIpbxElement == "Guid") guid = xreader.Value; else if (currentIpbxElement == "Device") direction = xreader.Value; else if (currentIpbxElement == "Filters") ssoFilters = xreader.Value; else if (currentIpbxElement == "ParamAbo") ssoChamps = xreader.Value; else if (currentIpbxElement == "nbMax") nbMax = xreader.Value;
                                            break;
                                    }
                                }
                            }
                            Console.WriteLine("GetEntryExt : {0}-{1}-{2}", guid, direction, ssoFilters);
                            pbxDir = new PBX_Directories(request.RemoteEndPoint.Address.ToString());
                            // Convert.ToInt32 returns 0 for a missing nbMax and throws
                            // FormatException for non-numeric text. If the call returns null,
                            // dataset is null and the result element below stays empty.
                            string dataset = pbxDir.GetEntryExt(guid, direction, ssoFilters, ssoChamps, Convert.ToInt32(nbMax))?.OuterXml;
                            httpResponse = request.CreateResponse(HttpStatusCode.OK, "");
                            sb = new StringBuilder();
                            sb.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                            sb.Append("<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">");
                            sb.Append("<soap:Body><GetEntryExtResponse xmlns=\"http://www.telvirex.fr\"><GetEntryExtResult>");
                            // The result's OuterXml is inserted as raw markup, not escaped text,
                            // so it becomes child elements of GetEntryExtResult.
                            sb.Append(dataset);
                            sb.Append("</GetEntryExtResult></GetEntryExtResponse></soap:Body></soap:Envelope>");
                            result = Encoding.UTF8.GetBytes(sb.ToString());

                            httpResponse.Body = new MemoryStream();

                            httpResponse.ContentType = "text/xml";
                            httpResponse.Body.Write(result, 0, result.Length);

                            httpResponse.Body.Position = 0;

                            Send(httpResponse);
                            break;
                        default:
                            // Any action other than the two handled above gets a 400 whose reason
                            // phrase names the problem.
                            httpResponse = request.CreateResponse(HttpStatusCode.BadRequest, "Unknown SOAPAction");
                            Send(httpResponse);
                            break;
                    }// switch
                }
            }
            else
            {
                IResponse httpResponse = request.CreateResponse(HttpStatusCode.OK, "");
                Send(httpResponse);
            }
            // The elapsed milliseconds are formatted with six digits, rounded and zero-padded; for
            // example, 42.7 ms prints as 000043.
            Console.WriteLine("OnRequest->Stop({0})->{1}", start, (DateTime.Now - dtStart).TotalMilliseconds.ToString("000000"));

        }// mthd

        #endregion
    }
}
