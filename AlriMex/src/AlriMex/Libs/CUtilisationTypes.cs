/*
 * Defines the three utilisation modes (Standalone, Master, Slave) as a single shared observable
 * list that UI code can bind to. Each entry pairs an enum value with its display name, read from
 * the resources for the current culture, and with the enum's name as a string key, which
 * getUtilisationType matches against.
 */
using System;
using System.Linq;
using TWS_Constants;
using System.Collections.ObjectModel;

namespace AlriMex.Libs
{
    public class CUtilisationType
    {
        EUtilisationType _utilisationType;
        String _name;
        /// <summary>
        /// Holds the enum's ToString() text, such as "Master"; this is the key getUtilisationType
        /// compares against.
        /// </summary>
        string _type;

        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }


        public EUtilisationType UtilisationType
        {
            get
            {
                return _utilisationType;
            }
            set
            {
                _utilisationType = value;
            }
        }

        public String Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public CUtilisationType() { }
    }

    public class CUtilisationTypes : ObservableCollection<CUtilisationType>
    {
        static CUtilisationTypes _instance;
        /// <summary>
        /// The list is created on first read, and the constructor is private, so every caller
        /// shares the same three entries.
        /// </summary>
        public static CUtilisationTypes Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new CUtilisationTypes();
                return _instance;
            }
        }



        /// <summary>
        /// Display names are looked up once, when the list is built, using the culture active at
        /// that moment.
        /// </summary>
        private CUtilisationTypes()
        {
            this.Add(new CUtilisationType() { Name = WPFLocalizeExtension.Engine.LocalizeDictionary.Instance.GetLocalizedObject<string>("AlriMex", "resources", "Standalone", WPFLocalizeExtension.Engine.LocalizeDictionary.Instance.Culture), UtilisationType = EUtilisationType.Standalone, Type = EUtilisationType.Standalone.ToString() });
            this.Add(new CUtilisationType() { Name = WPFLocalizeExtension.Engine.LocalizeDictionary.Instance.GetLocalizedObject<string>("AlriMex", "resources", "Master", WPFLocalizeExtension.Engine.LocalizeDictionary.Instance.Culture), UtilisationType = EUtilisationType.Master, Type = EUtilisationType.Master.ToString() });
            this.Add(new CUtilisationType() { Name = WPFLocalizeExtension.Engine.LocalizeDictionary.Instance.GetLocalizedObject<string>("AlriMex", "resources", "Slave", WPFLocalizeExtension.Engine.LocalizeDictionary.Instance.Culture), UtilisationType = EUtilisationType.Slave, Type = EUtilisationType.Slave.ToString() });
        }

        /// <summary>
        /// Output follows list order, not input order, and repeated keys do not repeat entries:
        /// {"Slave","Master","Master"} gives [Master, Slave]. Matching is exact and case-sensitive.
        /// </summary>
        internal CUtilisationType[] getUtilisationType(string[] utisationType)
        {
            return (from u in this where utisationType.Contains(u.Type) select u).ToArray();
        }
    }
}
