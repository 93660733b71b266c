/*
 * Carries rule changes for one user: an update-all flag, rule states, rules to add and GUIDs of
 * rules to delete. Only these five members are data-contract serialized, while the initial rules
 * and the send timer exist for local use.
 */
using System;
using System.Collections.Generic;
using TWS_Logger;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using TWS_Constants;
using System.Runtime.Caching;
using System.Xml.Serialization;
using Newtonsoft.Json;
using SelleNia;
using TWS_Database;

namespace Telvirex.TWS.GenericClass
{
    [Serializable]
    [DataContract]
    public class CGenericRuleEvent
    {
        private string _userGuid;
        private bool _updateAll;
        private List<SRuleState> _ruleStates;
        private List<CRule> _rulesToAdd;
        private List<string> _rulesToDelete;
        /// <summary>
        /// Excluded from XML and data-contract output. As a public field without [NonSerialized],
        /// it is still written by binary serialization.
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        public List<CRule> InitialRules;
        /// <summary>
        /// [NonSerialized] keeps the timer out of binary serialization, and the property attributes
        /// keep it out of XML and data-contract output.
        /// </summary>
        [NonSerialized]
        private Timer _timerSendEvents;
        [IgnoreDataMember]
        [XmlIgnore]
        public Timer TimerSendEvents
        {
            get { return _timerSendEvents; }
            set { _timerSendEvents = value; }
        }
       
        [DataMember]
        public string UserGuid
        {
            get { return _userGuid; }
            set { _userGuid = value; }
        }

        [DataMember]
        public bool UpdateAll
        {
            get { return _updateAll; }
            set { _updateAll = value; }
        }

        /// <summary>
        /// Null lists are omitted from the data-contract output rather than written as nil, and the
        /// same holds for the two lists below.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public List<SRuleState> RuleStates
        {
            get { return _ruleStates; }
            set { _ruleStates = value; }
        }


        [DataMember(EmitDefaultValue = false)]
        public List<CRule> RulesToAdd
        {
            get { return _rulesToAdd; }
            set { _rulesToAdd = value; }
        }

        /// <summary>
        /// The serialized member name is RuleGuidsToDelete, taken from the property, not from the
        /// field name.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public List<string> RuleGuidsToDelete
        {
            get { return _rulesToDelete; }
            set { _rulesToDelete = value; }
        }
    }
}
