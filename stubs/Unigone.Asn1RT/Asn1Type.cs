// Stand-in for Unigone.Asn1RT.Type.Asn1Type, the base class of every value of the Unigone ASN.1
// runtime, which is not served. Written from its callers (014, 024, 037). The stand-in CSTA classes
// keep their members in a name -> value table held here, so that one generic mechanism turns any
// value into an Asn1Node tree and back; the encoders write that tree in their own plain formats.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Unigone.Asn1RT.Type
{
    public abstract class Asn1Type
    {
        internal readonly Dictionary<string, object> members = new Dictionary<string, object>();

        /// <summary>Value of a member. A member of an ASN.1 type that was never set is created
        /// empty and kept, so that callers can fill nested values in one expression.</summary>
        protected T GetMember<T>(string name)
        {
            object value;
            if (members.TryGetValue(name, out value))
                return (T)value;
            if (typeof(Asn1Type).IsAssignableFrom(typeof(T)) && !typeof(T).IsAbstract)
            {
                T created = Activator.CreateInstance<T>();
                SetMember(name, created);
                return created;
            }
            return default(T);
        }

        protected virtual void SetMember(string name, object value)
        {
            if (value == null)
                members.Remove(name);
            else
                members[name] = value;
        }

        /// <summary>True when the member (an OPTIONAL component or a CHOICE alternative) is present.</summary>
        protected bool IsSelected(string name)
        {
            return members.ContainsKey(name);
        }

        /// <summary>Copies the value of another instance into this one.</summary>
        public virtual void SetValue(Asn1Type value)
        {
            members.Clear();
            if (value != null)
                ReadNode(value.ToNode(null, GetType()));
        }

        /// <summary>Checks the value; the stand-in has no constraints to check.</summary>
        public virtual void Validate()
        {
        }

        internal virtual void WriteNode(Asn1Node node)
        {
            foreach (KeyValuePair<string, object> member in members)
                node.Children.Add(Asn1Node.FromValue(member.Key, member.Value, DeclaredType(GetType(), member.Key)));
        }

        internal virtual void ReadNode(Asn1Node node)
        {
            foreach (Asn1Node child in node.Children)
            {
                PropertyInfo property = FindProperty(GetType(), child.Name);
                string name = property != null ? property.Name : child.Name;
                SetMember(name, child.ToValue(property != null ? property.PropertyType : typeof(object)));
            }
        }

        internal Asn1Node ToNode(string name, System.Type declared)
        {
            return Asn1Node.FromValue(name ?? GetType().Name, this, declared ?? GetType());
        }

        internal static PropertyInfo FindProperty(System.Type type, string name)
        {
            return type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
        }

        internal static System.Type DeclaredType(System.Type type, string name)
        {
            PropertyInfo property = FindProperty(type, name);
            return property != null ? property.PropertyType : typeof(object);
        }

        /// <summary>The value written in the XML form of the stand-in encoders.</summary>
        public virtual string PrintableValue
        {
            get { return ToString(); }
        }

        public override string ToString()
        {
            return Asn1Node.FromValue(GetType().Name, this, GetType()).ToXml();
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && obj.ToString() == ToString();
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }
    }
}
