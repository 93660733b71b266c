// Stand-in for Unigone.Asn1RT.Type.Asn1ConstructedOfType, the runtime's SEQUENCE OF / SET OF
// (not served). The generic form gives the stand-in CSTA list classes their typed members.
using System.Collections.Generic;

namespace Unigone.Asn1RT.Type
{
    public class Asn1ConstructedOfType : Asn1Type
    {
        internal readonly List<object> items = new List<object>();

        public int Count
        {
            get { return items.Count; }
        }

        public object this[int index]
        {
            get { return items[index]; }
            set { items[index] = value; }
        }

        public void Add(object element)
        {
            items.Add(element);
        }

        public object Get(int index)
        {
            return items[index];
        }

        public override void SetValue(Asn1Type value)
        {
            items.Clear();
            Asn1ConstructedOfType other = value as Asn1ConstructedOfType;
            if (other != null)
                items.AddRange(other.items);
        }

        internal override void WriteNode(Asn1Node node)
        {
            foreach (object item in items)
                node.Children.Add(Asn1Node.FromValue("element", item, typeof(object)));
        }

        internal override void ReadNode(Asn1Node node)
        {
            items.Clear();
            foreach (Asn1Node child in node.Children)
                items.Add(child.ToValue(ElementType));
        }

        internal virtual System.Type ElementType
        {
            get { return typeof(object); }
        }
    }

    /// <summary>A SEQUENCE OF whose elements are of type T.</summary>
    public class Asn1ConstructedOfType<T> : Asn1ConstructedOfType
    {
        public new T this[int index]
        {
            get { return (T)items[index]; }
            set { items[index] = value; }
        }

        /// <summary>A new element, not yet added.</summary>
        public T NewElement()
        {
            return System.Activator.CreateInstance<T>();
        }

        public void Add(T element)
        {
            items.Add(element);
        }

        public new T Get(int index)
        {
            return (T)items[index];
        }

        internal override System.Type ElementType
        {
            get { return typeof(T); }
        }
    }
}
