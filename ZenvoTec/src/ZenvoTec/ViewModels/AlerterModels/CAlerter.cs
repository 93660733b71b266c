/*
 * Alerter notification built from a call-control object. The constructor takes the CCo id and the
 * first connection's answer capabilities. It resolves the caller to a CContactExt, preferring the
 * matching entry in the shared People list and otherwise copying the connection's CContact. If
 * that contact has no phones and the connection has a public number, and its Lastname is not
 * "[BOT]", it is relabelled Unknown and given that number as its single phone. Any exception in
 * the constructor is logged and leaves a partly filled object.
 */
using System;
using System.Linq;
using Telvirex.TWS.GenericClass;
using TWS_Constants;
using TWS_Database;
using TWS_Logger;
using ZenvoTec.ViewModels.CallerModels.Contacts;

namespace ZenvoTec.ViewModels.AlerterModels
{
    public class CAlerter : CNotification
    {

        #region Properties

        private CContactExt _person;
        private bool _displayDetailAlerter;
        private bool _canAnswer;
        private bool _canAnswerWithVideo;
        private bool _canDivert;
        private CGenericConnection _connection;
        private string _numberToDivert;

        public CContactExt Person { get { return _person; } set { _person = value; } }
        public string DisplayNumber
        {
            get
            {
                // Example: a first user whose public number is 1234 yields "(1234)"; with no
                // connection or no users the result is an empty string.
                if (Connection != null && Connection.m_Users != null && Connection.m_Users.Length > 0)
                {
                    var publicNumber = Connection.m_Users[0].m_publicUserNumber;
                    return "(" + publicNumber + ")";
                }
                return string.Empty;
            }
        }
        public bool DisplayDetailAlerter { get { return _displayDetailAlerter; } set { _displayDetailAlerter = value; } }
        public bool CanAnswer { get { return _canAnswer; } set { _canAnswer = value; } }
        public bool CanAnswerWithVideo { get { return _canAnswerWithVideo; } set { _canAnswerWithVideo = value; } }
        public bool CanDivert { get { return _canDivert; } set { _canDivert = value; } }
        public CGenericConnection Connection { get { return _connection; } set { _connection = value; } }
        public string NumberToDivert
        {
            get
            {
                // Reading this getter sets CanDivert to true whenever a divert number is present;
                // it never sets it back to false.
                if (!string.IsNullOrEmpty(_numberToDivert)) CanDivert = true;
                return _numberToDivert;
            }
            set { _numberToDivert = value; }
        }
        /// <summary>
        /// A new CTIParameters is built on each read from the current Connection and
        /// NumberToDivert.
        /// </summary>
        public CTIParameters DivertParameter { get { return new CTIParameters { DestinationConnection = Connection, Number = NumberToDivert }; } }

        #endregion
        #region Constructors

        public CAlerter(CGenericCCo cco)
        {
            try
            {
                if (cco != null)
                {
                    Id = cco.m_ccoId;
                    NotificationType = ENotificationType.ALERTER;
                    // Only the first connection is used; a null or empty m_Connections throws
                    // here, and the catch logs it.
                    Connection = cco.m_Connections[0];
                    CanAnswer = cco.m_Connections[0].m_callAction.Answer;
                    CanAnswerWithVideo = cco.m_Connections[0].m_callAction.AnswerWithVideo;
                    // No divert number has been assigned yet at this point, so CanDivert starts
                    // false. It becomes true only after NumberToDivert is assigned and then read.
                    CanDivert = string.IsNullOrEmpty(NumberToDivert) ? false : true;
                    var internalPerson = cco.m_Connections[0].m_Users[0] as CContact;
                    if (internalPerson != null)
                    {
                        var contact = ViewModelLocator.Instance.Datas.People.FirstOrDefault(u => u.PersonGuid == internalPerson.PersonGuid);
                        if (contact != null)
                            Person = contact;
                        else
                            Person = CTools.CopyObject<CContactExt, CContact>(internalPerson);

                        if (Person.Phones.Count == 0 && !string.IsNullOrEmpty(cco.m_Connections[0].m_Users[0].m_publicUserNumber) && internalPerson.Lastname != "[BOT]")
                        {
                            Person.DisplayNameExt = TWS_Localizing.Languages.Language.Unknown;
                            Person.Phones.Add(new CContactInfo { Value = cco.m_Connections[0].m_Users[0].m_publicUserNumber });
                            Person.IsKnownPerson = false;
                        }
                    }
                }
            }
            catch (Exception e) { CLogger.Error(e); }
        }

        #endregion
    }
}
