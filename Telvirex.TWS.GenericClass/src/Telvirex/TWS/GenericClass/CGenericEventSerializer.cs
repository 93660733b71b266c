using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// Turns generic events into the bytes the event server relays and back. The plain form is
    /// the data contract XML of CGenericEvent in UTF-8, which the clients read with a
    /// DataContractSerializer of CGenericEvent. The JSON form is for JSON clients: the same
    /// data members plus "javaClass":"com.csc.event.Event", the marker the event server looks
    /// for before it parses JSON bytes.
    /// </summary>
    public class CGenericEventSerializer
    {
        private const string JAVACLASS = "com.csc.event.Event";

        private readonly DataContractSerializer m_serializer = new DataContractSerializer(typeof(CGenericEvent));

        /// <summary>Data contract XML of the event, UTF-8 bytes.</summary>
        public byte[] serializeGenericEventFromObject(CGenericEvent genericEvent)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                m_serializer.WriteObject(ms, genericEvent);
                return ms.ToArray();
            }
        }

        /// <summary>JSON of the event's data members, with the javaClass marker first; UTF-8 bytes.</summary>
        public byte[] serializeGenericEventToJSONBytesFromObject(CGenericEvent genericEvent)
        {
            JObject json = JObject.FromObject(genericEvent);
            json.AddFirst(new JProperty("javaClass", JAVACLASS));
            return Encoding.UTF8.GetBytes(json.ToString(Formatting.None));
        }

        /// <summary>
        /// Reads an event from bytes in the named encoding: JSON when the text starts with '{',
        /// data contract XML otherwise.
        /// </summary>
        public CGenericEvent deserializeByteToGenericEvent(byte[] bytes, string encodingName)
        {
            if (bytes == null || bytes.Length == 0)
                return null;
            Encoding encoding = String.IsNullOrEmpty(encodingName) ? Encoding.UTF8 : Encoding.GetEncoding(encodingName);
            return deserializeXmlToGenericEvent(encoding.GetString(bytes));
        }

        /// <summary>
        /// Reads an event from the text of a message: data contract XML, or the JSON form.
        /// Delimiter or padding characters around the message are ignored.
        /// </summary>
        public CGenericEvent deserializeXmlToGenericEvent(string text)
        {
            if (String.IsNullOrWhiteSpace(text))
                return null;
            text = text.Trim('\0', '\r', '\n', ' ', '\t', '\uFEFF');
            if (text.StartsWith("{"))
            {
                return JsonConvert.DeserializeObject<CGenericEvent>(text);
            }
            using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(text)))
            {
                return (CGenericEvent)m_serializer.ReadObject(ms);
            }
        }
    }
}
