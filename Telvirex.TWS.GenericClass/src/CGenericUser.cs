/*
 * Carries a user's number and display data for data contract transfer, and compares users by
 * value. Setting the raw number copies it into the public and internal public numbers and raises
 * the update flag. The display properties are rebuilt from those fields and the info name on every
 * read, and their setters discard what they are given. Equality compares numbers, the computed
 * display strings, the base name fields and the identifying GUIDs. The same file defines an
 * XmlWriter wrapper that forwards every call to an inner writer, but puts each element in one
 * fixed namespace and always writes full end tags.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using XmlWriterWrapping;
using TWS_Constants;
using TWS_Database;

namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// Registers the base type CContact with the data contract serializer alongside this class, and
    /// [Serializable] keeps the class open to binary serialization as well.
    /// </summary>
    [KnownType(typeof(CContact))]
    [DataContract]
    [Serializable]
    public class CGenericUser : CContact, IEquatable<CGenericUser>
    {
        /// <summary>
        /// Sent as a data member and part of equality, so two users with the same number but
        /// opposite directions are not equal.
        /// </summary>
        [DataMember]
        public EConnectionDirection m_connectionDirection;
        /// <summary>
        /// Not a DataMember, so data contract transfer does not carry it. The raw-number setter and
        /// the constructors raise it, and nothing in this class clears it.
        /// </summary>
        public Boolean m_needUpdate;
        /// <summary>
        /// Both constructors start it at false. It is compared in equality.
        /// </summary>
        [DataMember]
        public Boolean m_IsRedList;
        /// <summary>
        /// Not a DataMember, so it is dropped when the object goes through the data contract
        /// serializer.
        /// </summary>
        public String m_PbxName;

        // Are set on the client only
        [NonSerialized]			// is set at the client only
		public String m_displayPrefix;

        /// <summary>
        /// Private and not a DataMember, so the raw number does not survive a data contract round
        /// trip. Only m_publicUserNumber is sent.
        /// </summary>
        private string p_rawUserNumber;

        #region Property(s)

        /// <summary>
        /// Entry point for a new number. The setter copies the value into both public numbers,
        /// which the display properties and equality then read.
        /// </summary>
        public string m_rawUserNumber
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return p_rawUserNumber; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                // Assigning the current value does nothing. Because the field starts null,
                // assigning null to a fresh object never runs the copy.
                if (p_rawUserNumber != value) {
                    p_rawUserNumber = value;
                    // Any earlier rewrite of either public number is replaced. For example, raw
                    // "0301234" gives public "0301234" and internal "0301234".
                    m_publicUserNumber = m_internalPublicUserNumber = p_rawUserNumber;
                    // Both branches raise the flag, so every changed value, empty or not, marks
                    // the user for update.
                    if (!string.IsNullOrWhiteSpace(p_rawUserNumber)) {
                        m_needUpdate = true;	// at least for a reverse number lookup
                    }
					m_needUpdate = true;	// should be always updated in order to search m_internalPublicUserNumber in some cache
                }
            }
        }

        /// <summary>
        /// The only number in the data contract. It feeds m_UserDisplay and equality.
        /// </summary>
        [DataMember]
        public string m_publicUserNumber;
        /// <summary>
        /// Not a DataMember. It is reset to the raw number on every raw-number change.
        /// </summary>
        public string m_internalPublicUserNumber;

        /// <summary>
        /// Returns m_publicUserNumber, or "Not available" when that is null or whitespace. The
        /// value is tested trimmed but returned untrimmed, so " 123" stays " 123". The empty setter
        /// means a deserialized value is discarded and the getter recomputes it.
        /// </summary>
        [DataMember]
        public string m_UserDisplay
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                String me = String.Empty;
                me = m_publicUserNumber;
                if (me == null || me.Trim().Length == 0) {
                    me = "Not available";
                }
                return me;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// Not a DataMember and not read by any display property here.
        /// </summary>
        public string m_UserInfoNumber;

        /// <summary>
        /// Optional name that the info displays prefer over the number when it holds text.
        /// </summary>
        public string m_UserInfoName;

        /// <summary>
        /// Picks the info name if it has non-blank text other than "Not available", and otherwise
        /// falls back to m_UserDisplay, then adds m_displayPrefix in front. For example, name "Ann"
        /// with prefix "&gt; " gives "&gt; Ann", and a null name with number "555" gives "&gt;
        /// 555".
        /// </summary>
        [DataMember]
        public string m_UserInfoDisplay
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                string me;

                if (m_UserInfoName == null) {
                    me = m_UserDisplay;
                } else if (m_UserInfoName.Trim() != String.Empty && m_UserInfoName != "Not available") {
                    me = m_UserInfoName;
                } else {
                    me = m_UserDisplay;
                }

                if (me.Trim().Length == 0) {
                    me = "Not available";
                }

                // A null prefix also passes this test, and concatenating null leaves me unchanged.
                // After deserialization the prefix is null, because it is excluded from both
                // serializers.
                if (this.m_displayPrefix != String.Empty) {
                    me = this.m_displayPrefix + me;
                }

                return me;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// Not a DataMember. A null or empty name gives just m_UserDisplay, and otherwise the name
        /// and display are joined by two spaces without trimming. For example, "Ann" and "555" give
        /// "Ann  555", and a name of " " gives "   555".
        /// </summary>
        public string m_UserInfoFullDisplay
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                if (m_UserInfoName == null) return m_UserDisplay;

                if (m_UserInfoName == String.Empty) return m_UserDisplay;

                return m_UserInfoName + "  " + m_UserDisplay;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        #endregion Property(s)

        #region Constructor(s)

        /// <summary>
        /// The update flag starts raised even though no number is set, and p_rawUserNumber stays
        /// null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CGenericUser() {
            this.m_needUpdate = true;
            this.m_IsRedList = false;
        }

        /// <summary>
        /// Does not chain to the parameterless constructor. The number goes through the
        /// m_rawUserNumber setter, so a null number leaves both public numbers null and
        /// m_needUpdate false, while "" raises it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CGenericUser(String domainGuid, EConnectionDirection connectionDirection, String rawUserNumber) {
            base.DomainGuid = domainGuid;
            m_connectionDirection = connectionDirection;
            m_rawUserNumber = rawUserNumber;
            this.m_IsRedList = false;
            // For a non-empty number the setter has already raised the flag, and this keeps it
            // raised.
            if (!String.IsNullOrEmpty(p_rawUserNumber)) {
                this.m_needUpdate = true;
            }
        }

        #endregion Constructor(s)

        #region IEquatable implementation

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        bool IEquatable<CGenericUser>.Equals(CGenericUser other) {
            Boolean rc = false;

            if (other == null)
                return rc;

            // && binds tighter than ||, so the GUID pair is skipped only when Lastname is "Service
            // Unavailable" or "". Because Lastname equality is already required, that exemption
            // holds for both sides alike. A null Lastname does not match "".
            if (this.m_publicUserNumber == other.m_publicUserNumber &&
                this.m_connectionDirection == other.m_connectionDirection &&
                this.m_UserInfoDisplay == other.m_UserInfoDisplay &&
                this.m_UserDisplay == other.m_UserDisplay &&
                this.m_IsRedList == other.m_IsRedList &&
                this.Firstname == other.Firstname &&
                this.Lastname == other.Lastname &&
                this.Company == other.Company &&
                (this.PersonGuid == other.PersonGuid && this.Guid == other.Guid || this.Lastname == "Service Unavailable" || this.Lastname == "")) {
                rc = true;
            }

            return rc;
        }

        /// <summary>
        /// Two nulls compare equal, and one null against a non-null compares unequal. Otherwise the
        /// value comparison above decides.
        /// </summary>
        public static bool operator ==(CGenericUser user1, CGenericUser user2) {
            // The casts to object stop the null checks from calling this operator again.
            if ((object)user1 == null || (object)user2 == null)
                return Object.Equals(user1, user2);

            return ((IEquatable<CGenericUser>)user1).Equals(user2);
        }

        /// <summary>
        /// Exact negation of ==, with the same null handling.
        /// </summary>
        public static bool operator !=(CGenericUser user1, CGenericUser user2) {
            if ((object)user1 == null || (object)user2 == null)
                return !Object.Equals(user1, user2);

            return !((IEquatable<CGenericUser>)user1).Equals(user2);
        }

        #endregion
    }
}
namespace XmlWriterWrapping
{
    /// <summary>
    /// Delegates every XmlWriter member to innerWriter, except that element namespaces and
    /// end-element form are rewritten.
    /// </summary>
    internal class XmlWriterWrapper : System.Xml.XmlWriter
    {
        /// <summary>
        /// The writer that receives every call.
        /// </summary>
        private System.Xml.XmlWriter innerWriter;
        /// <summary>
        /// Namespace forced onto every element started through this wrapper.
        /// </summary>
        private string elementNamespace;
        /// <summary>
        /// The wrapper takes the writer and namespace as given and checks neither.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public XmlWriterWrapper(System.Xml.XmlWriter writer,string ns)
        {
            innerWriter = writer;
            elementNamespace = ns;
        }
        /// <summary>
        /// Closes the inner writer too, so the wrapper owns it once it is closed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Close()
        {
            innerWriter.Close();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Flush()
        {
            innerWriter.Flush();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string LookupPrefix(string ns)
        {
            return innerWriter.LookupPrefix(ns);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void WriteBase64(byte[] buffer,int index,int count)
        {
            innerWriter.WriteBase64(buffer,index,count);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void WriteCData(string text)
        {
            innerWriter.WriteCData(text);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void WriteCharEntity(char ch)
        {
            innerWriter.WriteCharEntity(ch);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void WriteChars(char[] buffer,int index,int count)
        {
            innerWriter.WriteChars(buffer,index,count);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void WriteComment(string text)
        {
            innerWriter.WriteComment(text);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void WriteDocType(string name,string pubid,string sysid,string subset)
        {
            innerWriter.WriteDocType(name,pubid,sysid,subset);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void WriteEndAttribute()
        {
            innerWriter.WriteEndAttribute();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void WriteEndDocument()
        {
            innerWriter.WriteEndDocument();
        }
        /// <summary>
        /// Always emits a separate end tag, so an element with no content is written as
        /// &lt;a&gt;&lt;/a&gt;, never &lt;a/&gt;.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void WriteEndElement()
        {
            innerWriter.WriteFullEndElement();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void WriteEntityRef(string name)
        {
            innerWriter.WriteEntityRef(name);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void WriteFullEndElement()
        {
            innerWriter.WriteFullEndElement();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void WriteProcessingInstruction(string name,string text)
        {
            innerWriter.WriteProcessingInstruction(name,text);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void WriteRaw(string data)
        {
            innerWriter.WriteRaw(data);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void WriteRaw(char[] buffer,int index,int count)
        {
            innerWriter.WriteRaw(buffer,index,count);
        }
        /// <summary>
        /// Attributes keep the namespace their caller passes. Only elements are redirected.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void WriteStartAttribute(string prefix,string localName,string ns)
        {
            innerWriter.WriteStartAttribute(prefix,localName,ns);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void WriteStartDocument(bool standalone)
        {
            innerWriter.WriteStartDocument(standalone);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void WriteStartDocument()
        {
            innerWriter.WriteStartDocument();
        }
        /// <summary>
        /// The ns argument is ignored, and every element lands in elementNamespace, whatever
        /// namespace a serializer asks for.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void WriteStartElement(string prefix,string localName,string ns)
        {
            innerWriter.WriteStartElement(prefix,localName,elementNamespace);
        }
        /// <summary>
        /// Reports the inner writer's state, so callers see the real position in the document.
        /// </summary>
        public override System.Xml.WriteState WriteState
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return innerWriter.WriteState; }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void WriteString(string text)
        {
            innerWriter.WriteString(text);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void WriteSurrogateCharEntity(char lowChar,char highChar)
        {
            innerWriter.WriteSurrogateCharEntity(lowChar,highChar);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void WriteWhitespace(string ws)
        {
            innerWriter.WriteWhitespace(ws);
        }
    }
}
