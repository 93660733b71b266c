// Stand-in for the Griffin.Networking library (messaging server and HTTP protocol), which is not served.
// Only the members the code calls are here, on System.Net.HttpListener: each HTTP request gets a
// service from the factory, which answers it through Send.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Griffin.Networking.Buffers;
using Griffin.Networking.Protocol.Http.Protocol;

namespace Griffin.Networking
{
    /// <summary>A service that answers the messages of one client.</summary>
    public interface INetworkService : IDisposable
    {
    }
}

namespace Griffin.Networking.Buffers
{
    /// <summary>Pool of buffers; HttpListener keeps its own, so this only carries the sizes.</summary>
    public class BufferSliceStack
    {
        /// <summary>
        /// Both sizes are ignored and nothing is allocated here, while the library's stack sets up
        /// its buffers from them.
        /// </summary>
        public BufferSliceStack(int numberOfBuffers, int bufferSize)
        {
        }
    }
}

namespace Griffin.Networking.Messaging
{
}

namespace Griffin.Networking.Servers
{
    public interface IServiceFactory
    {
        INetworkService CreateClient(EndPoint remoteEndPoint);
    }

    public class MessagingServerConfiguration
    {
        public MessagingServerConfiguration(Griffin.Networking.Protocol.Http.HttpMessageFactory messageFactory)
        {
        }
    }

    /// <summary>Listens on the end point and hands each request to a service of the factory.</summary>
    public class MessagingServer
    {
        private readonly IServiceFactory _factory;
        private HttpListener _listener;

        public MessagingServer(IServiceFactory factory, MessagingServerConfiguration configuration)
        {
            _factory = factory;
        }

        /// <summary>
        /// This stub serves HTTP through HttpListener on a URL prefix instead of accepting sockets
        /// on the end point itself; IPAddress.Any becomes the wildcard host "*", and the
        /// configuration is not used.
        /// </summary>
        public void Start(IPEndPoint endPoint)
        {
            string host = endPoint.Address.Equals(IPAddress.Any) ? "*" : endPoint.Address.ToString();
            _listener = new HttpListener();
            _listener.Prefixes.Add("http://" + host + ":" + endPoint.Port + "/");
            _listener.Start();
            _listener.BeginGetContext(OnContext, null);
        }

        public void Stop()
        {
            _listener.Stop();
        }

        private void OnContext(IAsyncResult ar)
        {
            HttpListenerContext context;
            try
            {
                context = _listener.EndGetContext(ar);
            }
            catch (Exception)
            {
                return;
            }
            _listener.BeginGetContext(OnContext, null);

            // Only an HttpService gets the request; for any other service the stub answers nothing
            // and just closes the response.
            INetworkService service = _factory.CreateClient(context.Request.RemoteEndPoint);
            var httpService = service as Griffin.Networking.Protocol.Http.HttpService;
            try
            {
                if (httpService != null)
                {
                    httpService.Context = context;
                    httpService.OnRequest(new HttpRequest(context));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                context.Response.StatusCode = 500;
            }
            finally
            {
                try { context.Response.Close(); } catch (Exception) { }
                service.Dispose();
            }
        }
    }
}

namespace Griffin.Networking.Protocol.Http
{
    public class HttpMessageFactory
    {
    }

    /// <summary>HTTP service: OnRequest answers a request, Send writes the response.</summary>
    public abstract class HttpService : INetworkService
    {
        protected HttpService(BufferSliceStack stack)
        {
        }

        internal HttpListenerContext Context { get; set; }

        public abstract void OnRequest(IRequest request);

        public virtual void Dispose()
        {
        }

        public void Send(object message)
        {
            var response = message as HttpResponse;
            HttpListenerResponse listenerResponse = Context.Response;
            listenerResponse.StatusCode = (int)response.StatusCode;
            listenerResponse.StatusDescription = response.StatusDescription ?? string.Empty;
            if (response.ContentType != null)
            {
                listenerResponse.ContentType = response.ContentType;
            }
            if (response.Body != null)
            {
                listenerResponse.ContentLength64 = response.Body.Length - response.Body.Position;
                response.Body.CopyTo(listenerResponse.OutputStream);
            }
            listenerResponse.Close();
        }
    }
}

namespace Griffin.Networking.Protocol.Http.Protocol
{
    public interface IHeaderItem
    {
        string Name { get; }
        string Value { get; }
    }

    /// <summary>The headers of a request; the indexer gives null for a header that is absent.</summary>
    public interface IHeaderCollection : IEnumerable<IHeaderItem>
    {
        IHeaderItem this[string name] { get; }
    }

    public interface IRequest
    {
        IHeaderCollection Headers { get; }
        int ContentLength { get; }
        Stream Body { get; }
        IPEndPoint RemoteEndPoint { get; }
        IResponse CreateResponse(HttpStatusCode code, string reason);
    }

    public interface IResponse
    {
        Stream Body { get; set; }
        string ContentType { get; set; }
    }

    internal class HeaderItem : IHeaderItem
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    internal class HeaderCollection : IHeaderCollection
    {
        private readonly List<IHeaderItem> _items = new List<IHeaderItem>();

        public HeaderCollection(System.Collections.Specialized.NameValueCollection headers)
        {
            foreach (string name in headers.AllKeys)
            {
                // Header values are trimmed of surrounding double quotes here, and a null value
                // becomes an empty string.
                _items.Add(new HeaderItem { Name = name, Value = (headers[name] ?? string.Empty).Trim('"') });
            }
        }

        public IHeaderItem this[string name]
        {
            get { return _items.FirstOrDefault(h => string.Equals(h.Name, name, StringComparison.OrdinalIgnoreCase)); }
        }

        public IEnumerator<IHeaderItem> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    internal class HttpRequest : IRequest
    {
        private readonly HttpListenerContext _context;

        public HttpRequest(HttpListenerContext context)
        {
            _context = context;
            Headers = new HeaderCollection(context.Request.Headers);
            var body = new MemoryStream();
            context.Request.InputStream.CopyTo(body);
            body.Position = 0;
            Body = body;
        }

        public IHeaderCollection Headers { get; private set; }
        public int ContentLength { get { return (int)_context.Request.ContentLength64; } }
        public Stream Body { get; private set; }
        public IPEndPoint RemoteEndPoint { get { return _context.Request.RemoteEndPoint; } }

        public IResponse CreateResponse(HttpStatusCode code, string reason)
        {
            return new HttpResponse { StatusCode = code, StatusDescription = reason };
        }
    }

    internal class HttpResponse : IResponse
    {
        public HttpStatusCode StatusCode { get; set; }
        public string StatusDescription { get; set; }
        public Stream Body { get; set; }
        public string ContentType { get; set; }
    }
}
