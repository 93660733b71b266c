/*
 * Keeps the participants of a conversation in an observable list and keeps each participant's
 * contact and phone state in line with telephony connection updates. AddParticipant attaches a
 * CPhoneState for the connection and a contact, which may later be completed from the People cache
 * or the web service. For non-internal calls, UpdateConnection first adds and drops participants
 * so the list matches the connection's users. It then picks participants by call log id or
 * PersonGuid and updates, clears or removes each one according to call type and connection state.
 * CreateConnection and ResetAllConnection set or clear phone state without changing membership.
 */
using Telvirex.TWS.GenericClass;
using Catel.MVVM;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;

using TWS_Database;
using ZenvoTec.Models;
using ZenvoTec.Utils;
using ZenvoTec.ViewModels.CallerModels.Contacts;
using ZenvoTec.WebManager;
using TWS_Constants;
using System.Collections.ObjectModel;

namespace ZenvoTec.ViewModels.Conversations
{
    public class CParticipants : ObservableCollection<CParticipant>
    {
        /// <summary>
        /// Pairs with the finalizer, which reports the same "CParticipants" name to
        /// ViewModelLocator.Debug when the instance is collected.
        /// </summary>
        public CParticipants()
        {
            ViewModelLocator.Debug.Add("CParticipants");
        }

        ~CParticipants()
        {
            ViewModelLocator.Debug.Destroy("CParticipants");
        }

        /*
        * @return true if at least one participant are known
        */
        public bool IsKnowParticipants
        {
            get
            {
                // Returns at the first participant whose contact has a non-empty PersonGuid; an
                // empty list gives false.
                foreach (var item in this)
                {
                    if (!string.IsNullOrEmpty(item.Contact.PersonGuid))
                        return true;
                }
                return false;
            }
        }

        public CParticipant AddParticipant(CContactExt contact, CGenericConnection connection)
        {
            CParticipant participant = new CParticipant();
            if (connection != null)
                addConnection(participant, connection);
            // The connection is attached first so addContact can hand the same connection to the
            // contact. addContact is async void, so the participant is added without waiting for
            // it, and participant.Contact may be replaced once a web lookup completes.
            if (contact != null)
                addContact(participant, contact, connection);
            base.Add(participant);
            return participant;
        }

        public String[] GetPoepleGuids()
        {
            // Participants without a contact are skipped, but a contact whose PersonGuid is null
            // or empty still contributes that value.
            return this.Where(u => u.Contact != null).Select(u => u.Contact.PersonGuid).ToArray();
        }

        public void Cleanup()
        {
            foreach (CParticipant participant in this)
            {
                participant.Cleanup();
            }
        }

        /// <summary>
        /// The given contact is set at once, so the participant is usable before any lookup. Only a
        /// contact that has a PersonGuid and is not yet marked complete is looked up, first in
        /// Datas.People and, if absent there, through TWS_GetPerson with the session token.
        /// </summary>
        private async void addContact(CParticipant participant, CContactExt contactext, CGenericConnection connection)
        {
            participant.Contact = contactext;
            participant.Contact.Connection = connection;
            participant.Contact.CheckIfCanOpenAlerter();

            if (!string.IsNullOrEmpty(contactext.PersonGuid) && !contactext.IsContactCompleted)
            {
                CContactExt c = ViewModelLocator.Instance.Datas.People.SingleOrDefault(u => u.PersonGuid == contactext.PersonGuid);
                if (c == null)
                {
                    CContact contact = await CWebServicesManager.Instance.User.TWS_GetPerson(ViewModelLocator.Instance.Datas.Token.Guid, contactext.PersonGuid);
                    if (contact != null)
                        c = contact.ToCContactExt();
                }
                if (c != null)
                {
                    // The participant gets the copy with this connection, while the source c is
                    // only flagged IsContactCompleted.
                    CContactExt contactCopy = CTools.CopyRecursive(c);
                    contactCopy.Connection = connection;
                    contactCopy.CheckIfCanOpenAlerter();
                    participant.Contact = contactCopy;
                    c.IsContactCompleted = true;
                }
            }
        }

        private void addConnection(CParticipant participant, CGenericConnection connection)
        {
            // A new CPhoneState replaces any existing one, so earlier CcoState and CcoType values
            // are lost.
            CPhoneState phoneState = new CPhoneState {
                Connection = connection,
            };
            participant.PhoneState = phoneState;
        }

        public void ResetAllConnection()
        {
            foreach (CParticipant participant in this)
            {
                // Each contact goes back to IDLE and UNKNOWN with no connection, and each
                // participant loses its phone state; the list keeps its members.
                participant.Contact.SetConnection(ECCoState.IDLE, ECCoType.UNKNOWN, null, true);
                participant.PhoneState = null;
            }
        }

        public void UpdateConnection(ECCoState eCCoState, ECCoType eCCoType, CGenericConnection connection)
        {
            // Membership sync runs for every type except INTERNAL. Example: users A and B on the
            // connection, with participants A and C in the list, adds B, then resets and removes
            // C, leaving A and B.
            if (eCCoType != ECCoType.INTERNAL) 
            {
                foreach (CGenericUser user in connection.m_Users)
                {
                    if (user != null && !this.Any(u => u.Contact.PersonGuid == user.PersonGuid))
                    {
                        var participant = CParticipant.createNewContact(user);
                        AddParticipant(participant, connection);
                    }
                }

                // delete users not in connection
                // ie call initiated and the other person leave the chat
                this.ToList().ForEach(u => 
                { 
                    // The loop runs over a ToList snapshot so Remove can be called inside it;
                    // removing from the collection while enumerating it directly would throw.
                    if(!connection.m_Users.Any(v => v != null && v.PersonGuid == u.Contact.PersonGuid))
                    {
                        u.Contact.ResetConnection(); 
                        this.Remove(u); 
                    }
                }
                );
            }

            // Only participants tied to this call, by call log id or by PersonGuid, are updated
            // below.
            List<CParticipant> participants = findParticipants(connection);

            foreach (CParticipant participant in participants)
            {
                // DELETE PARTICIPANT : WHEN USER IS EXTERNALE AND COMMUNICATION IS FAILED
                if (participant == null)
                {
                    if (connection.m_eventReason == EEventReason.AFTER_FAILURE
                        || connection.m_eventReason == EEventReason.AFTER_LEAVE)
                    {
                        var user = connection.m_Users.FirstOrDefault(u => u.PersonGuid == participant.Contact.PersonGuid);
                        var contact = CParticipant.createNewContact(user);
                        AddParticipant(contact, connection);
                    }
                }
                else if (eCCoType == ECCoType.EXTERNAL && connection.m_currentState == EConnectionState.GENERIC_DECONNECTED)
                {
                    // An external call that reports GENERIC_DECONNECTED drops the participant from
                    // the list.
                    if (this.Contains(participant))
                        this.Remove(participant);
                }
                else if (eCCoType == ECCoType.INTERNAL && connection.m_currentState == EConnectionState.DETECTION_NORINGING_FINISHED)
                {
                    // For an internal call whose ringing detection has finished, the participant
                    // stays in the list but loses its phone state and its contact's connection.
                    participant.PhoneState = null;
                    participant.Contact.ResetConnection();
                }
                else
                {
                    // Phone state is created on demand, then always refreshed with this
                    // connection, state and type.
                    if (participant.PhoneState == null)
                        addConnection(participant, connection);
                    participant.PhoneState.Connection = connection;
                    participant.PhoneState.CcoState = eCCoState;
                    participant.PhoneState.CcoType = eCCoType;

                    // The contact is rebuilt from the matching user when all three hold: the
                    // monitored device is of type ECALUTILISATEUR, the participant's PersonGuid is
                    // among the connection's users, and its displayed name differs from the first
                    // user's.
                    if (ViewModelLocator.Instance.Datas.myMonitoredDevice.Type == TWS_Constants.EDeviceType.ECALUTILISATEUR && ZenvoTec.Utils.CUtils.DisplayContactName(participant.Contact, "") != ZenvoTec.Utils.CUtils.DisplayContactName(connection.m_Users[0], "")
                        && connection.m_Users.Any(u => u != null && u.PersonGuid == participant.Contact.PersonGuid))
                    {
                        participant.Contact.ResetConnection();
                        CGenericUser user = connection.m_Users.FirstOrDefault(u => u != null && u.PersonGuid == participant.Contact.PersonGuid);

                        CContactExt contact = CTools.CopyObject<CContactExt, CGenericUser>(user);
                        contact.IsContactCompleted = false;
                        // A user without a PersonGuid is keyed by its public number, and the phone
                        // list then holds just that number under the Unknown label.
                        if (string.IsNullOrEmpty(contact.PersonGuid))
                            contact.PersonGuid = user.m_publicUserNumber;
                        contact.Phones = new ObservableCollection<CContactInfo>();
                        contact.Phones.Add(new CContactInfo { Label = TWS_Localizing.Languages.Language.Unknown, Value = user.m_publicUserNumber, Type = EContactInfoType.PHONE });
                        participant.Contact = contact;
                    }

                    // SetConnection runs for every participant reaching this branch, including
                    // rebuilt contacts.
                    participant.Contact.SetConnection(eCCoState, eCCoType, connection, true);
                    if(participant != null && participant.Contact != null && participant.Contact.Phones != null && participant.Contact.Phones.Count > 0 && participant.Contact.Phones[0] != null)
                    {
                        TWS_Logger.CLogger.Info("Participant apr modif phone={0} - firstNameLastname={1} / {3} / {4} - personGuid={2}", 
                            participant.Contact.Phones[0].Value, CUtils.DisplayContactName(participant.Contact, ""), participant.Contact.PersonGuid, 
                            participant.Contact.DisplayNameExt, participant.Contact.Lastname);
                    }

                    // IDLE with UNKNOWN ends the call for this participant: the state is applied
                    // first, then phone state and connection are cleared.
                    if (eCCoState == ECCoState.IDLE && eCCoType == ECCoType.UNKNOWN)
                    {
                        participant.PhoneState = null;
                        participant.Contact.ResetConnection();
                    }
                }
            }
        }

        private List<CParticipant> findParticipants(CGenericConnection connection)
        {
            List<CParticipant> ret = new List<CParticipant>();
            // Call log id matches come first. Users are then matched by non-empty PersonGuid and
            // added only when no participant with that PersonGuid is already in the result. For
            // example, participant P with the same m_callLogId and a user holding P's PersonGuid
            // yields P once.
            CParticipant[] ps = this.Where(u => u.PhoneState != null && u.PhoneState.Connection != null && u.PhoneState.Connection.m_callLogId == connection.m_callLogId).ToArray();
            ret.AddRange(ps);

            foreach (CGenericUser user in connection.m_Users)
            {
                if (user != null)
                {
                    CParticipant participant = this.FirstOrDefault(u => !string.IsNullOrEmpty(u.Contact.PersonGuid) && u.Contact.PersonGuid == user.PersonGuid);
                    if (participant != null && !ret.Any(u => u.Contact.PersonGuid == participant.Contact.PersonGuid))
                        ret.Add(participant);
                }
            }
            return ret;
        }

        public void CreateConnection(CGenericConnection connection, ECCoState eCCoState, ECCoType eCCoType)
        {
            // Only the connection's first user is matched. When no participant matches, nothing is
            // created; otherwise that participant's phone state gets this connection, state and
            // type.
            CParticipant participant = this.FirstOrDefault(u => u.Contact.PersonGuid == connection.m_Users[0].PersonGuid);
            if (participant != null)
            {
                if (participant.PhoneState == null)
                    addConnection(participant, connection);
                participant.PhoneState.Connection = connection;
                participant.PhoneState.CcoState = eCCoState;
                participant.PhoneState.CcoType = eCCoType;
            }
        }
    }
}
