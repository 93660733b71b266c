// Part of the stand-in for the Unigone ASN.1 runtime (not served). Every value is turned into a
// tree of named nodes (member name, runtime type when it differs from the declared one, text of a
// simple value, child nodes) and back. The stand-in encoders write this tree either as a plain
// type-length-value byte form (for the BER encoders) or as XML (for the XER encoders); neither is
// the real BER or XER, but a PDU encoded by one stand-in is decoded to an equal PDU by the other end.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Unigone.Asn1RT.Type;

namespace Unigone.Asn1RT
{
    internal sealed class Asn1Node
    {
        /// <summary>Tag byte of the plain TLV form.</summary>
        internal const byte Tag = 0x30;

        public string Name;
        public string TypeName;
        public string Text;
        public readonly List<Asn1Node> Children = new List<Asn1Node>();

        private static readonly Dictionary<string, System.Type> s_Types = new Dictionary<string, System.Type>();

        public static Asn1Node FromValue(string name, object value, System.Type declared)
        {
            Asn1Node node = new Asn1Node { Name = name };
            if (value == null)
                return node;
            System.Type type = value.GetType();
            if (type != declared && Nullable.GetUnderlyingType(declared) != type)
                node.TypeName = type.FullName;
            Asn1Type asn = value as Asn1Type;
            if (asn != null)
                asn.WriteNode(node);
            else
                node.Text = ToText(value);
            return node;
        }

        public object ToValue(System.Type declared)
        {
            System.Type type = TypeName != null ? FindType(TypeName) : declared;
            if (type == null)
                throw new Asn1Exception("Unknown type " + TypeName + " for " + Name);
            if (typeof(Asn1Type).IsAssignableFrom(type))
            {
                if (type.IsAbstract)
                    throw new Asn1Exception("No concrete type given for " + Name);
                Asn1Type value = (Asn1Type)Activator.CreateInstance(type);
                value.ReadNode(this);
                return value;
            }
            return FromText(Text, type);
        }

        private static string ToText(object value)
        {
            if (value is bool)
                return (bool)value ? "true" : "false";
            if (value is byte[])
                return Util.ByteArray.ByteArrayToHexString((byte[])value, "", -1);
            if (value is DateTime)
                return ((DateTime)value).ToString("o", CultureInfo.InvariantCulture);
            if (value is Array)
                return string.Join(".", ((Array)value).Cast<object>().Select(x => Convert.ToString(x, CultureInfo.InvariantCulture)));
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static object FromText(string text, System.Type type)
        {
            System.Type underlying = Nullable.GetUnderlyingType(type);
            if (underlying != null)
                return text == null ? null : FromText(text, underlying);
            if (type == typeof(object) || type == typeof(string))
                return text;
            text = (text ?? "").Trim();
            if (type == typeof(bool))
                return text == "true" || text == "1";
            if (type == typeof(byte[]))
                return Util.ByteArray.HexStringToByteArray(text);
            if (type.IsEnum)
                return Enum.Parse(type, text.Replace("-", "_"), true);
            if (type == typeof(DateTime))
                return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            if (type.IsArray)
            {
                string[] parts = text.Length == 0 ? new string[0] : text.Split('.');
                Array array = Array.CreateInstance(type.GetElementType(), parts.Length);
                for (int i = 0; i < parts.Length; i++)
                    array.SetValue(Convert.ChangeType(parts[i], type.GetElementType(), CultureInfo.InvariantCulture), i);
                return array;
            }
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        internal static System.Type FindType(string name)
        {
            lock (s_Types)
            {
                System.Type type;
                if (!s_Types.TryGetValue(name, out type))
                {
                    type = System.Type.GetType(name);
                    foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                        if (type == null)
                            type = assembly.GetType(name);
                    s_Types[name] = type;
                }
                return type;
            }
        }

        // ----- top level: a CHOICE is written as its chosen alternative, any other value under its type name

        public static Asn1Node FromTop(Asn1Type value)
        {
            if (value is Asn1ChoiceType && value.members.Count == 1)
            {
                KeyValuePair<string, object> chosen = value.members.First();
                return FromValue(chosen.Key, chosen.Value, Asn1Type.DeclaredType(value.GetType(), chosen.Key));
            }
            return FromValue(value.GetType().Name, value, value.GetType());
        }

        public void ReadTop(Asn1Type value)
        {
            value.members.Clear();
            if (value is Asn1ChoiceType && !string.Equals(Name, value.GetType().Name, StringComparison.OrdinalIgnoreCase))
            {
                Asn1Node holder = new Asn1Node { Name = value.GetType().Name };
                holder.Children.Add(this);
                value.ReadNode(holder);
            }
            else
                value.ReadNode(this);
        }

        // ----- plain TLV form: tag, 4-byte length, then name, type, text and the children

        public byte[] ToBytes()
        {
            MemoryStream content = new MemoryStream();
            using (BinaryWriter writer = new BinaryWriter(content, Encoding.UTF8))
                WriteContent(writer);
            byte[] body = content.ToArray();
            byte[] data = new byte[5 + body.Length];
            data[0] = Tag;
            // Real BER (X.690) writes a length under 128 as a single byte and a longer one as a
            // count byte followed by that many length bytes, but this stub always writes four
            // bytes in network order after the tag, so its output differs from real BER and
            // FromBytes reads only this four-byte form.
            BitConverter.GetBytes(System.Net.IPAddress.HostToNetworkOrder(body.Length)).CopyTo(data, 1);
            body.CopyTo(data, 5);
            return data;
        }

        public static Asn1Node FromBytes(byte[] data, out int used)
        {
            if (data == null || data.Length < 5 || data[0] != Tag)
                throw new Asn1Exception("Not a PDU of the stand-in TLV form");
            int length = System.Net.IPAddress.NetworkToHostOrder(BitConverter.ToInt32(data, 1));
            if (length < 0 || data.Length < 5 + length)
                throw new Asn1Exception("Truncated PDU: " + data.Length + " bytes for " + (5 + length));
            used = 5 + length;
            using (BinaryReader reader = new BinaryReader(new MemoryStream(data, 5, length), Encoding.UTF8))
                return ReadContent(reader);
        }

        private void WriteContent(BinaryWriter writer)
        {
            WriteString(writer, Name);
            WriteString(writer, TypeName);
            WriteString(writer, Text);
            writer.Write(Children.Count);
            foreach (Asn1Node child in Children)
                child.WriteContent(writer);
        }

        private static Asn1Node ReadContent(BinaryReader reader)
        {
            Asn1Node node = new Asn1Node { Name = ReadString(reader), TypeName = ReadString(reader), Text = ReadString(reader) };
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
                node.Children.Add(ReadContent(reader));
            return node;
        }

        private static void WriteString(BinaryWriter writer, string text)
        {
            writer.Write(text != null);
            if (text != null)
                writer.Write(text);
        }

        private static string ReadString(BinaryReader reader)
        {
            return reader.ReadBoolean() ? reader.ReadString() : null;
        }

        // ----- XML form: element per node, attribute "type" for a runtime type, text for a simple value

        public XElement ToXElement(XNamespace ns)
        {
            XElement element = new XElement(ns + Name);
            if (TypeName != null)
                element.SetAttributeValue("type", TypeName);
            if (Text != null)
                element.Value = Text;
            foreach (Asn1Node child in Children)
                element.Add(child.ToXElement(ns));
            return element;
        }

        public string ToXml()
        {
            return ToXElement(XNamespace.None).ToString(SaveOptions.DisableFormatting);
        }

        public static Asn1Node FromXElement(XElement element)
        {
            Asn1Node node = new Asn1Node { Name = element.Name.LocalName };
            XAttribute type = element.Attribute("type");
            if (type != null)
                node.TypeName = type.Value;
            if (element.HasElements)
            {
                foreach (XElement child in element.Elements())
                    node.Children.Add(FromXElement(child));
            }
            else if (!element.IsEmpty)
                node.Text = element.Value;
            return node;
        }
    }
}
