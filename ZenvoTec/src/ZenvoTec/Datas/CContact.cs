/*
 * Holds one contact record: names, company, five phone numbers, mails, the directory fields,
 * numbered free-form slots, one red-list flag per phone and a list of CReverse entries. Setters
 * for the names, the company and the phones trim input and turn null or empty into "", while every
 * other field stores what it is given. Lastname and Firstname return accent-free copies of the
 * names through convertirChaineSansAccent. ProfessionalPhone is read back through
 * LCSTools.lcsFieldURITelExtract, so what is read can differ from what was written. XmlSerializer
 * skips FullName and CReverses.
 */
using System;
using System.Collections.Generic;
using TWS_Constants;
using System.Xml.Serialization;

namespace ZenvoTec.Datas
{
    public class CContact
    {
        private String _guid;
        private String _userGuid;
        /// <summary>
        /// These backing fields start out null, so a getter returns null until its setter has run
        /// once; after that the field holds at least "".
        /// </summary>
        private String _contactLastName;
        private String _contactFirstName;
        private String _company;
        /// <summary>
        /// The Soundex and DTMF forms are stored as given, and nothing in this class derives them,
        /// so changing ContactLastName leaves SoundexContactLastName and DTMFContactLastName
        /// untouched.
        /// </summary>
        private String _soundexContactLastName;
        private String _soundexContactFirstName;
        private String _soundexCompany;
        private String _dTMFContactLastName;
        private String _dTMFContactFirstName;
        private String _assistantPhone;
        private String _standardPhone;
        private String _professionalPhone;
        private String _gsmPhone;
        private String _personalPhone;
        private String _mail1;
        private String _mail2;
        private String _url;
        /// <summary>
        /// The directory server type, identifier, type, name and priority sit on each contact as
        /// plain values, and nothing here ties them to a CDirectory object.
        /// </summary>
        private EDirectoryServerType _directoryServerType;
        private String _directoryGuid;
        private EDirectoryType _directoryType;
        private String _directoryName;
        private int _directoryPriority;
        private String _externalKey;
        /// <summary>
        /// There are ten numbered Private, ActionType and Action slots each, plus five Opt slots,
        /// all stored untouched with no trimming.
        /// </summary>
        private String _private0;
        private String _private1;
        private String _private2;
        private String _private3;
        private String _private4;
        private String _private5;
        private String _private6;
        private String _private7;
        private String _private8;
        private String _private9;
        private String _actionType0;
        private String _actionType1;
        private String _actionType2;
        private String _actionType3;
        private String _actionType4;
        private String _actionType5;
        private String _actionType6;
        private String _actionType7;
        private String _actionType8;
        private String _actionType9;
        private String _action0;
        private String _action1;
        private String _action2;
        private String _action3;
        private String _action4;
        private String _action5;
        private String _action6;
        private String _action7;
        private String _action8;
        private String _action9;
        private String _opt1;
        private String _opt2;
        private String _opt3;
        private String _opt4;
        private String _opt5;
        private String _updated;
        /// <summary>
        /// This list is null until assigned, because the constructor does not create it.
        /// </summary>
        private List<CReverse> _cReverses;


        /// <summary>
        /// Leaves every field at its default: strings null, enums at their zero value,
        /// DirectoryPriority and ResultCount 0, and the red-list flags false.
        /// </summary>
        public CContact( )
        {
        }
        
        public virtual String Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        public virtual String UserGuid
        {
            get { return _userGuid; }
            set { _userGuid = value; }
        }

        public virtual String ContactLastName
        {
            get { return _contactLastName; }
            // Null, empty and whitespace-only input all end as "": "  Dupont " is stored as
            // "Dupont", null and "" become "", and "   " passes the empty check but trims to "".
            set { _contactLastName = !string.IsNullOrEmpty(value) ? value.Trim() : "" ; }
        }

        // Permet de prendre en compte les noms avec des accents, cette fonction enlève les accents
        public virtual String Lastname
        {
            // Example: a ContactLastName of "Hélène Müller" reads back as "Helene Muller", and
            // characters outside convertirChaineSansAccent's table pass through unchanged.
            get
            {
                // Calls Replace on ContactLastName; a name never set is read as "", as the
                // setter does for null.
                return convertirChaineSansAccent(ContactLastName ?? "");
            }
        }

        public virtual String ContactFirstName
        {
            get { return _contactFirstName; }
            set { _contactFirstName = !string.IsNullOrEmpty(value) ? value.Trim() : "" ; }
        }

        // Permet de prendre en compte les Prénoms avec des accents, cette fonction enlève les accents
        public virtual String Firstname
        {
            get
            {
                // Same as Lastname: a ContactFirstName never set is read as "".
                return convertirChaineSansAccent(ContactFirstName ?? "");
            }
        }


        /// <summary>
        /// XmlIgnore keeps XmlSerializer from writing this value, which is rebuilt from the two
        /// names on every read.
        /// </summary>
        [XmlIgnore]
        public virtual string FullName
        {
            get
            {
                // Example: first "Jean" and last "Dupont" gives "Jean Dupont", and an empty first
                // name gives the last name alone. If neither setter has ever run, both fields are
                // null, the first branch returns ContactLastName and the result is null.
                if (string.IsNullOrEmpty(ContactFirstName)) return ContactLastName;
                else if (string.IsNullOrEmpty(ContactLastName)) return ContactFirstName;
                else return ContactFirstName + " " + ContactLastName;
            }
        }

        public virtual String Company
        {
            get { return _company; }
            // Trimmed like the name fields, so a blank company is stored as "".
            set { _company = !string.IsNullOrEmpty(value) ? value.Trim() : "" ; }
        }

        public virtual String SoundexContactLastName
        {
            get { return _soundexContactLastName; }
            set { _soundexContactLastName = value; }
        }

        public virtual String SoundexContactFirstName
        {
            get { return _soundexContactFirstName; }
            set { _soundexContactFirstName = value; }
        }

        public virtual String SoundexCompany
        {
            get { return _soundexCompany; }
            set { _soundexCompany = value; }
        }

        public virtual String DTMFContactLastName
        {
            get { return _dTMFContactLastName; }
            set { _dTMFContactLastName = value; }
        }

        public virtual String DTMFContactFirstName
        {
            get { return _dTMFContactFirstName; }
            set { _dTMFContactFirstName = value; }
        }
        #region PhoneNumbers
        /// <summary>
        /// The five phone setters all trim and map null or empty to "" the same way; the matching
        /// red-list flags further down are separate booleans that no setter here changes.
        /// </summary>
        public virtual String AssistantPhone
        {
            get { return _assistantPhone; }
            set { _assistantPhone = !string.IsNullOrEmpty(value) ? value.Trim() : "" ; }
        }

        public String StandardPhone
        {
            get { return _standardPhone; }
            set { _standardPhone = !string.IsNullOrEmpty(value) ? value.Trim() : "" ; }
        }

        public virtual String ProfessionalPhone
        {
            get {                
                // Reading returns the extracted part rather than the stored text. After setting
                // "tel:+33140;ext=1234" a read gives "1234", after "tel:+33140" it gives "+33140",
                // and before any set (null) it gives "".
                return LCSTools.lcsFieldURITelExtract(_professionalPhone); 
            }
            // The field keeps the full trimmed URI, so extraction happens again on every read.
            set { _professionalPhone = !string.IsNullOrEmpty(value) ? value.Trim() : "" ; }
        }

        public virtual String GsmPhone
        {
            get { return _gsmPhone; }
            set { _gsmPhone = !string.IsNullOrEmpty(value) ? value.Trim() : "" ; }
        }

        public virtual String PersonalPhone
        {
            get { return _personalPhone; }
            set { _personalPhone = !string.IsNullOrEmpty(value) ? value.Trim() : "" ; }
        }
        #endregion
        /// <summary>
        /// Mail1, Mail2 and Url are stored as given, without the trimming the phone setters apply.
        /// </summary>
        public virtual String Mail1
        {
            get { return _mail1; }
            set { _mail1 = value; }
        }

        public virtual String Mail2
        {
            get { return _mail2; }
            set { _mail2 = value; }
        }

        public virtual String Url
        {
            get { return _url; }
            set { _url = value; }
        }

        public virtual EDirectoryServerType DirectoryServerType
        {
            get { return _directoryServerType; }
            set { _directoryServerType = value; }
        }

        public virtual String DirectoryGuid
        {
            get { return _directoryGuid; }
            set { _directoryGuid = value; }
        }

        public virtual EDirectoryType DirectoryType
        {
            get { return _directoryType; }
            set { _directoryType = value; }
        }

        public virtual String DirectoryName
        {
            get { return _directoryName; }
            set { _directoryName = value; }
        }

        public virtual int DirectoryPriority
        {
            get { return _directoryPriority; }
            set { _directoryPriority = value; }
        }

        public virtual String ExternalKey
        {
            get { return _externalKey; }
            set { _externalKey = value; }
        }

        public virtual String Private0
        {
            get { return _private0; }
            set { _private0 = value; }
        }

        public virtual String Private1
        {
            get { return _private1; }
            set { _private1 = value; }
        }

        public virtual String Private2
        {
            get { return _private2; }
            set { _private2 = value; }
        }

        public virtual String Private3
        {
            get { return _private3; }
            set { _private3 = value; }
        }

        public virtual String Private4
        {
            get { return _private4; }
            set { _private4 = value; }
        }

        public virtual String Private5
        {
            get { return _private5; }
            set { _private5 = value; }
        }

        public virtual String Private6
        {
            get { return _private6; }
            set { _private6 = value; }
        }

        public virtual String Private7
        {
            get { return _private7; }
            set { _private7 = value; }
        }

        public virtual String Private8
        {
            get { return _private8; }
            set { _private8 = value; }
        }

        public virtual String Private9
        {
            get { return _private9; }
            set { _private9 = value; }
        }

        public virtual String ActionType0
        {
            get { return _actionType0; }
            set { _actionType0 = value; }
        }

        public virtual String ActionType1
        {
            get { return _actionType1; }
            set { _actionType1 = value; }
        }

        public virtual String ActionType2
        {
            get { return _actionType2; }
            set { _actionType2 = value; }
        }

        public virtual String ActionType3
        {
            get { return _actionType3; }
            set { _actionType3 = value; }
        }

        public virtual String ActionType4
        {
            get { return _actionType4; }
            set { _actionType4 = value; }
        }

        public virtual String ActionType5
        {
            get { return _actionType5; }
            set { _actionType5 = value; }
        }

        public virtual String ActionType6
        {
            get { return _actionType6; }
            set { _actionType6 = value; }
        }

        public virtual String ActionType7
        {
            get { return _actionType7; }
            set { _actionType7 = value; }
        }

        public virtual String ActionType8
        {
            get { return _actionType8; }
            set { _actionType8 = value; }
        }

        public virtual String ActionType9
        {
            get { return _actionType9; }
            set { _actionType9 = value; }
        }

        public virtual String Action0
        {
            get { return _action0; }
            set { _action0 = value; }
        }

        public virtual String Action1
        {
            get { return _action1; }
            set { _action1 = value; }
        }

        public virtual String Action2
        {
            get { return _action2; }
            set { _action2 = value; }
        }

        public virtual String Action3
        {
            get { return _action3; }
            set { _action3 = value; }
        }

        public virtual String Action4
        {
            get { return _action4; }
            set { _action4 = value; }
        }

        public virtual String Action5
        {
            get { return _action5; }
            set { _action5 = value; }
        }

        public virtual String Action6
        {
            get { return _action6; }
            set { _action6 = value; }
        }

        public virtual String Action7
        {
            get { return _action7; }
            set { _action7 = value; }
        }

        public virtual String Action8
        {
            get { return _action8; }
            set { _action8 = value; }
        }

        public virtual String Action9
        {
            get { return _action9; }
            set { _action9 = value; }
        }

        public virtual String Opt1
        {
            get { return _opt1; }
            set { _opt1 = value; }
        }

        public virtual String Opt2
        {
            get { return _opt2; }
            set { _opt2 = value; }
        }

        public virtual String Opt3
        {
            get { return _opt3; }
            set { _opt3 = value; }
        }

        public virtual String Opt4
        {
            get { return _opt4; }
            set { _opt4 = value; }
        }

        public virtual String Opt5
        {
            get { return _opt5; }
            set { _opt5 = value; }
        }

        /// <summary>
        /// Kept as a string, and nothing here parses or compares it.
        /// </summary>
        public virtual String Updated
        {
            get { return _updated; }
            set { _updated = value; }
        }

        /// <summary>
        /// XmlIgnore keeps the list out of XML output, so a contact written and read back through
        /// XmlSerializer comes back with CReverses null.
        /// </summary>
        [XmlIgnore]
        public virtual List<CReverse> CReverses
        {
            get { return _cReverses; }
            set { _cReverses = value; }
        }

        /// <summary>
        /// There is one flag per phone property, all false until set; CReverse holds its own
        /// RedList as a string instead.
        /// </summary>
        private Boolean _assistantRedList = false;
        private Boolean _standardRedList = false;
        private Boolean _professionalRedList = false;
        private Boolean _gsmRedList = false;
        private Boolean _personalRedList = false;

        public bool AssistantRedList
        {
            get { return _assistantRedList; }
            set { _assistantRedList = value; }
        }

        public bool StandardRedList
        {
            get { return _standardRedList; }
            set { _standardRedList = value; }
        }

        public bool ProfessionalRedList
        {
            get { return _professionalRedList; }
            set { _professionalRedList = value; }
        }

        public bool GsmRedList
        {
            get { return _gsmRedList; }
            set { _gsmRedList = value; }
        }

        public bool PersonalRedList
        {
            get { return _personalRedList; }
            set { _personalRedList = value; }
        }

        /// <summary>
        /// Defaults to 0, and nothing in this class updates it.
        /// </summary>
        private int _resultCount = 0;

        public int ResultCount
        {
            get { return _resultCount; }
            set { _resultCount = value; }
        }

        /// <summary>
        /// A public field rather than a property, so XmlSerializer still writes it, but it has no
        /// trimming and cannot be overridden.
        /// </summary>
        public String ExternalKeyOld;
        
        #region methodes pour ne pas prendre en compte les accents dans les noms et prénoms
        /// <summary>
        /// Walks the 53 entries of the accented table and replaces every occurrence of each one
        /// with the character at the same index in the plain table, one full Replace pass per
        /// entry. Example: ç sits at index 52 and maps to c, so "François" becomes "Francois".
        /// </summary>
        private String convertirChaineSansAccent(String chaine)
        {
            // Both tables must keep the same length and order. The loop indexes each with the same
            // j up to the accented table's length, so a shorter plain table throws
            // IndexOutOfRangeException and a shifted one maps letters to the wrong replacements.
            string chaineAvecAccents = "ÀÁÂÃÄÅàáâãäåÒÓÔÕÖØòóôõöøÈÉÊËèéêëÌÍÎÏìíîïÙÚÛÜùúûüÿÑñÇç";
            string chaineSansAccents = "AAAAAAaaaaaaOOOOOOooooooEEEEeeeeIIIIiiiiUUUUuuuuyNnCc";

            // listeAccents is filled from the plain table and listeSansAccents from the accented
            // one; the Replace below turns each listeSansAccents character into the matching
            // listeAccents character.
            char[] listeAccents = chaineSansAccents.ToCharArray();
            char[] listeSansAccents = chaineAvecAccents.ToCharArray();

            for (int j = 0; j < chaineAvecAccents.Length; j++)
            {
                // Each Replace builds a new string, and a character not in the table, such as œ,
                // is left as it is.
                chaine = chaine.Replace(listeSansAccents[j].ToString(), listeAccents[j].ToString());
            }

            return chaine;
        }
        #endregion
    }
}
