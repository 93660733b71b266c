using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;

namespace TWS_Constants
{
    /// <summary>
    /// Helpers shared by the servers and the client: XML (de)serialization of the messages they
    /// exchange, copies of records, and a few checks and conversions.
    /// </summary>
    public static class CTools
    {
        #region XML

        private static readonly Dictionary<string, XmlSerializer> _serializers = new Dictionary<string, XmlSerializer>();

        /// <summary>
        /// One serializer per type and root name: serializers built with a root override are not
        /// cached by the framework, so they are kept here.
        /// </summary>
        private static XmlSerializer getSerializer(Type type, string rootName, string rootNamespace)
        {
            string key = type.AssemblyQualifiedName + "|" + rootName + "|" + rootNamespace;
            lock (_serializers)
            {
                XmlSerializer serializer;
                if (!_serializers.TryGetValue(key, out serializer))
                {
                    if (rootName == null)
                    {
                        serializer = new XmlSerializer(type);
                    }
                    else
                    {
                        XmlRootAttribute root = new XmlRootAttribute(rootName);
                        root.Namespace = String.IsNullOrEmpty(rootNamespace) ? null : rootNamespace;
                        serializer = new XmlSerializer(type, root);
                    }
                    _serializers[key] = serializer;
                }
                return serializer;
            }
        }

        /// <summary>
        /// Serializes obj with its run-time type (so a command passed as its base class keeps its
        /// own members); the root element is the class name. Returns null for null.
        /// </summary>
        public static string XmlSerialize<T>(T obj)
        {
            if (obj == null) return null;

            XmlSerializer serializer = getSerializer(obj.GetType(), null, null);
            using (StringWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, obj);
                return writer.ToString();
            }
        }

        /// <summary>
        /// As XmlSerialize, with an UTF-8 XML declaration.
        /// </summary>
        public static string XmlSerializeUTF8<T>(T obj)
        {
            if (obj == null) return null;

            XmlSerializer serializer = getSerializer(obj.GetType(), null, null);
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = new UTF8Encoding(false);
            using (MemoryStream stream = new MemoryStream())
            {
                using (XmlWriter writer = XmlWriter.Create(stream, settings))
                {
                    serializer.Serialize(writer, obj);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>
        /// Reads a T from xml, whatever the name of the root element (a message serialized as a
        /// derived class can be read as its base class, unknown elements are skipped). Returns
        /// default(T) when xml is empty or cannot be read as a T.
        /// </summary>
        public static T XmlDeserialize<T>(string xml)
        {
            if (String.IsNullOrWhiteSpace(xml)) return default(T);

            try
            {
                string rootName = null;
                string rootNamespace = null;
                using (XmlReader probe = XmlReader.Create(new StringReader(xml)))
                {
                    if (probe.MoveToContent() == XmlNodeType.Element)
                    {
                        rootName = probe.LocalName;
                        rootNamespace = probe.NamespaceURI;
                    }
                }
                if (rootName == null) return default(T);

                XmlSerializer serializer = getSerializer(typeof(T), rootName, rootNamespace);
                using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
                {
                    return (T)serializer.Deserialize(reader);
                }
            }
            catch (InvalidOperationException)
            {
                return default(T);
            }
            catch (XmlException)
            {
                return default(T);
            }
        }

        /// <summary>
        /// As XmlDeserialize, for text written by XmlSerializeUTF8 (the declared encoding is
        /// ignored: the text is already decoded).
        /// </summary>
        public static T XmlDeserializeUTF8<T>(string xml)
        {
            if (xml != null && xml.Length > 0 && xml[0] == '\uFEFF')
            {
                xml = xml.Substring(1);
            }
            return XmlDeserialize<T>(xml);
        }

        #endregion

        #region Copies

        private const BindingFlags PublicInstance = BindingFlags.Public | BindingFlags.Instance;

        /// <summary>
        /// New TDest whose public properties and fields are those of source with the same name
        /// and a compatible type (shallow: referenced objects are shared). Returns default(TDest)
        /// for a null source.
        /// </summary>
        public static TDest CopyObject<TDest, TSource>(TSource source) where TDest : new()
        {
            if (source == null) return default(TDest);

            TDest dest = new TDest();
            copyMembers(source, dest, false, null);
            return dest;
        }

        /// <summary>
        /// Deep copy of source into a new TDest: members are matched by name as in CopyObject,
        /// and objects, arrays and lists they reference are copied too.
        /// </summary>
        public static TDest CopyRecursive<TDest, TSource>(TSource source) where TDest : new()
        {
            if (source == null) return default(TDest);

            Dictionary<object, object> done = new Dictionary<object, object>(ReferenceComparer.Instance);
            TDest dest = new TDest();
            done[source] = dest;
            copyMembers(source, dest, true, done);
            return dest;
        }

        /// <summary>
        /// Deep copy of source, of the same run-time type.
        /// </summary>
        public static T CopyRecursive<T>(T source)
        {
            if (source == null) return default(T);

            return (T)deepCopy(source, new Dictionary<object, object>(ReferenceComparer.Instance));
        }

        private static void copyMembers(object source, object dest, bool deep, Dictionary<object, object> done)
        {
            Type sourceType = source.GetType();
            Type destType = dest.GetType();

            foreach (PropertyInfo destProp in destType.GetProperties(PublicInstance))
            {
                if (!destProp.CanWrite || destProp.GetIndexParameters().Length > 0 || destProp.GetSetMethod() == null) continue;

                PropertyInfo sourceProp = sourceType.GetProperty(destProp.Name, PublicInstance);
                if (sourceProp == null || !sourceProp.CanRead || sourceProp.GetIndexParameters().Length > 0 || sourceProp.GetGetMethod() == null) continue;

                object value = sourceProp.GetValue(source, null);
                if (deep) value = deepCopy(value, done);
                if (value == null || destProp.PropertyType.IsInstanceOfType(value))
                {
                    if (value == null && destProp.PropertyType.IsValueType && Nullable.GetUnderlyingType(destProp.PropertyType) == null) continue;
                    destProp.SetValue(dest, value, null);
                }
            }

            foreach (FieldInfo destField in destType.GetFields(PublicInstance))
            {
                if (destField.IsInitOnly || destField.IsLiteral) continue;

                FieldInfo sourceField = sourceType.GetField(destField.Name, PublicInstance);
                if (sourceField == null) continue;

                object value = sourceField.GetValue(source);
                if (deep) value = deepCopy(value, done);
                if (value == null || destField.FieldType.IsInstanceOfType(value))
                {
                    if (value == null && destField.FieldType.IsValueType && Nullable.GetUnderlyingType(destField.FieldType) == null) continue;
                    destField.SetValue(dest, value);
                }
            }
        }

        private static object deepCopy(object value, Dictionary<object, object> done)
        {
            if (value == null) return null;

            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || value is decimal || value is DateTime
                || value is DateTimeOffset || value is TimeSpan || value is Guid || value is Type || value is Delegate)
            {
                return value;
            }

            object copy;
            if (done.TryGetValue(value, out copy)) return copy;

            if (type.IsArray)
            {
                Array array = (Array)value;
                Array arrayCopy = (Array)array.Clone();
                done[value] = arrayCopy;
                if (array.Rank == 1)
                {
                    for (int i = array.GetLowerBound(0); i <= array.GetUpperBound(0); i++)
                    {
                        arrayCopy.SetValue(deepCopy(array.GetValue(i), done), i);
                    }
                }
                return arrayCopy;
            }

            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
            if (ctor == null)
            {
                // Nothing to build a copy with (immutable framework types, value types with
                // fields only): share it.
                if (!type.IsValueType) return value;
                copy = value;
                return copy;
            }

            copy = ctor.Invoke(null);
            done[value] = copy;

            if (value is IDictionary && copy is IDictionary)
            {
                IDictionary target = (IDictionary)copy;
                foreach (DictionaryEntry entry in (IDictionary)value)
                {
                    target[deepCopy(entry.Key, done)] = deepCopy(entry.Value, done);
                }
                return copy;
            }

            if (value is IList && copy is IList)
            {
                IList target = (IList)copy;
                foreach (object item in (IList)value)
                {
                    target.Add(deepCopy(item, done));
                }
                return copy;
            }

            copyMembers(value, copy, true, done);
            return copy;
        }

        private sealed class ReferenceComparer : IEqualityComparer<object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();

            public new bool Equals(object x, object y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(object obj)
            {
                return RuntimeHelpers.GetHashCode(obj);
            }
        }

        #endregion

        #region Checks and conversions

        /// <summary>
        /// True when fileName ends with the extension ext (".wav"), whatever the case.
        /// </summary>
        public static bool IsExtInFileName(string fileName, string ext)
        {
            if (String.IsNullOrEmpty(fileName) || String.IsNullOrEmpty(ext)) return false;

            if (!ext.StartsWith(".")) ext = "." + ext;
            return fileName.Trim().EndsWith(ext, StringComparison.OrdinalIgnoreCase);
        }

        private static readonly Regex _emailRegex = new Regex(
            @"^[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+(\.[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+)*@([A-Za-z0-9]([A-Za-z0-9-]*[A-Za-z0-9])?\.)+[A-Za-z0-9]([A-Za-z0-9-]*[A-Za-z0-9])?$",
            RegexOptions.Compiled);

        /// <summary>
        /// True when email has the form local-part@domain.tld.
        /// </summary>
        public static bool IsValidEmail(string email)
        {
            if (String.IsNullOrWhiteSpace(email)) return false;
            return _emailRegex.IsMatch(email.Trim());
        }

        /// <summary>
        /// MD5 of the UTF-8 bytes of text, as 32 lower-case hexadecimal digits.
        /// </summary>
        public static string md5(string text)
        {
            using (MD5 hash = MD5.Create())
            {
                byte[] digest = hash.ComputeHash(Encoding.UTF8.GetBytes(text ?? String.Empty));
                StringBuilder sb = new StringBuilder(digest.Length * 2);
                foreach (byte b in digest)
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }

        private const string PasswordChars = "abcdefghijkmnopqrstuvwxyzABCDEFGHJKLMNPQRSTUVWXYZ23456789";

        /// <summary>
        /// Random password of length letters and digits (letters and digits that look alike are
        /// left out), drawn from a cryptographic random source.
        /// </summary>
        public static string GeneratePassword(int length)
        {
            if (length <= 0) return String.Empty;

            StringBuilder sb = new StringBuilder(length);
            byte[] buffer = new byte[4];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                for (int i = 0; i < length; i++)
                {
                    rng.GetBytes(buffer);
                    uint n = BitConverter.ToUInt32(buffer, 0);
                    sb.Append(PasswordChars[(int)(n % (uint)PasswordChars.Length)]);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// True when the length bytes of array from offset are the first length bytes of
        /// expected. False when either array is too short.
        /// </summary>
        public static bool CompareByteArrays(byte[] array, byte[] expected, int offset, int length)
        {
            if (array == null || expected == null || offset < 0 || length < 0) return false;
            if (array.Length < offset + length || expected.Length < length) return false;

            for (int i = 0; i < length; i++)
            {
                if (array[offset + i] != expected[i]) return false;
            }
            return true;
        }

        #endregion
    }
}
