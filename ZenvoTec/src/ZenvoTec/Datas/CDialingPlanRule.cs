/*
 * Describes one dialing rule: name, priority, pattern, value, direction and type. It renders the
 * pattern and value for display by substituting three prefix placeholders. The three prefix
 * properties are write-only, and each set raises PropertyChanged for both PatternDisplay and
 * ValueDisplay so bound views re-read the rendered text. Setting Pattern or Value themselves
 * raises no event.
 */
using System;
using System.ComponentModel;
using TWS_Constants;
using System.Xml.Serialization;

namespace ZenvoTec.Datas
{
    public class CDialingPlanRule : INotifyPropertyChanged
    {
        private String _name;
        private int _priority;
        private String _pattern;
        private String _value;
        private EDialingPlanRuleDirection _direction;
        private EDialingPlanRuleType _type;
        private String _externalPrefix;
        private String _localCountryPrefix;
        private String _internationalPrefix;

        /// <summary>
        /// Direction starts as Both and Type as Normal, so a rule that XmlSerializer builds without
        /// those elements keeps these values rather than the enums' zero values.
        /// </summary>
        public CDialingPlanRule()
        {
            _direction = EDialingPlanRuleDirection.Both;
            _type = EDialingPlanRuleType.Normal;
        }

        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Stored as given; this class neither sorts rules nor checks for duplicate priorities.
        /// </summary>
        public int Priority
        {
            get { return _priority; }
            set { _priority = value; }
        }

        public String Pattern
        {
            get { return _pattern; }
            set { _pattern = value; }
        }

        public String Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public EDialingPlanRuleDirection Direction
        {
            get { return _direction; }
            set { _direction = value; }
        }

        public EDialingPlanRuleType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        #region notifications
        /// <summary>
        /// Each prefix setter notifies both display properties because PatternDisplay and
        /// ValueDisplay each read all three prefixes.
        /// </summary>
        [XmlIgnore()]
        public String ExternalPrefix
        {
            set
            {
                _externalPrefix = value;
                OnPropertyChanged("PatternDisplay");
                OnPropertyChanged("ValueDisplay");
            }
        }

        [XmlIgnore()]
        public String LocalCountryPrefix
        {
            set
            {
                _localCountryPrefix = value;
                OnPropertyChanged("PatternDisplay");
                OnPropertyChanged("ValueDisplay");
            }
        }

        [XmlIgnore()]
        public String InternationalPrefix
        {
            set
            {
                _internationalPrefix = value;
                OnPropertyChanged("PatternDisplay");
                OnPropertyChanged("ValueDisplay");
            }
        }
        #endregion

        #region calculated
        [XmlIgnore()]
        public String PatternDisplay 
        {
            get 
            {
                // Example: with Pattern "[-ExternalPrefix-]0" and an external prefix of "9", the
                // result is "90". A prefix never set is null, and Replace with null removes the
                // placeholder, giving "0". A null Pattern gives "".
                if (Pattern != null)
                    return Pattern.Replace("[-InternationalPrefix-]", _internationalPrefix)
                                  .Replace("[-ExternalPrefix-]", _externalPrefix)
                                  .Replace("[-LocalCountryPrefix-]", _localCountryPrefix);
                else
                    return "";
            }
        }

        [XmlIgnore()]
        public String ValueDisplay
        {
            get
            {
                // Works the same way as PatternDisplay, but on Value.
                if (Value != null)
                    return Value.Replace("[-InternationalPrefix-]", _internationalPrefix)
                                .Replace("[-ExternalPrefix-]", _externalPrefix)
                                .Replace("[-LocalCountryPrefix-]", _localCountryPrefix);
                else
                    return "";
            }
        }
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion
    }

}
