using System;
using System.Collections.Generic;
using System.Linq;
using TWS_GenericServicesClass.DataContracts;
using TWS_Constants;
using Telvirex.TWS.GenericClass;
using TWS_Database;
using System.Threading;
using System.Windows.Forms;

using TWS_Logger;

namespace RalvaNex
{
    /// <summary>
    /// Classe prenant en charge l'envoi des notifications de changement d'état des règles vers le client représentant
    /// l'utilisateur propriétaire des règles
    /// Pour chaque utilisateur authentifié (Remote client), une classe CGenericRuleEvent est instanciée la stocke et
    /// la renvoi au client.
    /// 
    /// En lancant le service cette classe est instancié et renvoi les état courant des règles à l'application TWS_System.
    /// elle stocke également pour chaque utilisateur ce renvoi est commandé à l'aide d'un timer afin de faciliter les changements en masse pour 
    /// ne pas avoir à renvoyé les évènements unitairement
    /// Ce type de fonction peut par exemple poser souci si l'on doit effacer 100 règles 
    /// </summary>
    public class CRuleStateEventSender
    {
        /// <summary>
        /// Collection des CGenericRuleEvent (stockage par le GUID utilisateur)
        /// </summary>
        private Dictionary<String, CGenericRuleEvent> _dicGenericRuleEvent = null;
        /// <summary>
        /// Instance du EventSender
        /// </summary>
        private static CRuleStateEventSender _ruleStateEventSenderInstance = null;

        /// <summary>
        /// Méthode permettant de récupérer l'instance de l'EventSender
        /// </summary>
        public static CRuleStateEventSender Instance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // The instance is created on first access and reused afterwards.
                if (_ruleStateEventSenderInstance == null)
                {
                    _ruleStateEventSenderInstance = new CRuleStateEventSender();
                }

                return _ruleStateEventSenderInstance;
            }
        }

        /// <summary>
        /// Constructeur du CRuleStateEventSender
        /// Permet d'initialiser la collection privée des CGenericRuleEvent
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CRuleStateEventSender()
        {
            _dicGenericRuleEvent = new Dictionary<string, CGenericRuleEvent>();
        }

        /// <summary>
        /// Méthode permettant d'ajouter un CGenericEventRule à la collection lors de l'authentification d'un utilisateur.
        /// Cela permet d'enregistrer les évènements de l'utilisateur correspondant.
        /// </summary>
        /// <param name="appGuid">appGuid</param>
        /// <param name="guidUser">guidUser</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Register(String appGuid, String guidUser)
        {
            String id = CRulesCache.GetID(appGuid, guidUser);

            // A named mutex built from the product name and the key serializes every operation for
            // one user. Named mutexes are visible machine-wide, so processes using the same name
            // also wait on it. WaitOne has no timeout.
            using (Mutex mutexID = CMutex.CreateOpenMutex(Application.ProductName + "_" + id))
            {
                mutexID.WaitOne();
                try
                {
                    // A new entry holds only UserGuid. Its InitialRules stays null until
                    // SetInitialRules runs, and CompareState ignores changes until then.
                    if (!_dicGenericRuleEvent.ContainsKey(id))
                    {
                        CGenericRuleEvent genericRuleEvent = new CGenericRuleEvent();
                        genericRuleEvent.UserGuid = guidUser;

                        lock (_dicGenericRuleEvent)
                        {
                            _dicGenericRuleEvent.Add(id, genericRuleEvent);
                        }
                    }
                    else
                    {
                        //Dés qu'un utilisateur s'authentifie un timer est lancé pour envoyer une notification 5 secondes plus tard si un changement a été apporté
                        if (_dicGenericRuleEvent[id].TimerSendEvents != null)
                        {
                            // A reconnect keeps the pending changes and only postpones the already
                            // running timer by 5 seconds. It does not stop it.
                            _dicGenericRuleEvent[id].TimerSendEvents.Change(5000, 5000);
                        }
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
                finally
                {
                    // ReleaseMutex sits in finally because every exception above is only logged.
                    // The mutex must be released even when the body fails.
                    mutexID.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Méthode permettant d'enlever de la collection le CGenericEventRule correspondant à un utilisateur qui vient de se déconnecter.
        /// </summary>
        /// <param name="id">appGuid</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UnRegister(String id)
        {
            using (Mutex mutexID = CMutex.CreateOpenMutex(Application.ProductName + "_" + id))
            {
                mutexID.WaitOne();
                try
                {
                    // A timer is created only if none exists. A second UnRegister for the same id
                    // neither replaces nor postpones the running timer.
                    if (_dicGenericRuleEvent.ContainsKey(id) && _dicGenericRuleEvent[id] != null && _dicGenericRuleEvent[id].TimerSendEvents == null)
                    {
                        /* Dès qu'un utilisateur se déconnecte on lance un Timer qui permet de vérifier toutes les 5 secondes
                         * s'il y a des changements à notifier, permet de garder l'historique des changements intacts afin de les
                         renvoyer lors de la prochaine reconnection de l'utilisateur*/
                        _dicGenericRuleEvent[id].TimerSendEvents = new System.Threading.Timer(new TimerCallback(TimerCallback), id, 5000, 5000);
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
                finally
                {
                    mutexID.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Méthode permettant d'envoyer les changements d'état à l'application TWS_System pour la notifier
        /// </summary>
        /// <param name="id">appGuid</param>
        /// <param name="genericRuleEvent">Classe contenant toutes les variables de changement d'état des règles</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SendRuleStateEvent(string id, CGenericRuleEvent genericRuleEvent)
        {
            // A new socket client is built for every batch, targeting
            // Constants.Client_UpdaterApplication.
            CGenericSocketClient socketClient = new CGenericSocketClient(Constants.Client_UpdaterApplication,
                                                                         null,
                                                                         false,
                                                                         true,
            ESocketServerType.esstTCPMultiClientTimoutFirstReceive);
            CGenericEvent ev = new CGenericEvent(EEventType.etRulesStateNotification,
                                                  id,
                                                  string.Empty,
                                                  string.Empty,
                                                  genericRuleEvent);
            socketClient.SendGenericEvent(ev);
            CLogger.Info("[id:{0}] Notifications sent...", id);
        }

        /// <summary>
        /// Méthode appelée par le timer qui est regardée toutes les 5 secondes afin de notifier ou non les changements
        /// </summary>
        /// <param name="_state"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void TimerCallback(Object _state)
        {
            String id = "";
            // With a null state the key is the empty string, which no registered entry is expected
            // to use, so the callback does nothing.
            if (_state != null)
            {
                id = (string)_state;
            }
            using (Mutex mutexID = CMutex.CreateOpenMutex(Application.ProductName + "_" + id))
            {
                mutexID.WaitOne();
                try
                {
                    if (_dicGenericRuleEvent.ContainsKey(id) && _dicGenericRuleEvent[id] != null)
                    {
                        // The entry itself is the lock object. The named mutex is held as well, so
                        // both guard the same entry.
                        lock (_dicGenericRuleEvent[id])
                        {
                            CGenericRuleEvent currentGenericRuleEvent = _dicGenericRuleEvent[id];
                            // S'il y a des changements on les notifie à l'application TWS_System
                            if ((currentGenericRuleEvent.RulesToAdd != null && currentGenericRuleEvent.RulesToAdd.Count > 0)
                                || (currentGenericRuleEvent.RuleGuidsToDelete != null && currentGenericRuleEvent.RuleGuidsToDelete.Count > 0)
                                || (currentGenericRuleEvent.RuleStates != null && currentGenericRuleEvent.RuleStates.Count > 0))
                            {
                                if (currentGenericRuleEvent.RuleStates == null)
                                {
                                    currentGenericRuleEvent.RuleStates = new List<SRuleState>();
                                }
                                foreach (CRule rule in _dicGenericRuleEvent[id].InitialRules)
                                {
                                    // An initial rule is added only if it is not Off and its guid
                                    // is in none of the three change lists, so no rule appears
                                    // twice. Example: initial rules A On, B Off, C On, and C
                                    // switched to Off. RuleStates already holds C Off, A On is
                                    // appended, B is skipped, and the batch holds C Off and A On.
                                    if ((currentGenericRuleEvent.RuleStates == null || currentGenericRuleEvent.RuleStates.Count == 0 || !currentGenericRuleEvent.RuleStates.Any(r => r.RuleGuid == rule.Guid))
                                        && (currentGenericRuleEvent.RulesToAdd == null || currentGenericRuleEvent.RulesToAdd.Count == 0 || (!currentGenericRuleEvent.RulesToAdd.Any(r => r.Guid == rule.Guid)))
                                        && (currentGenericRuleEvent.RuleGuidsToDelete == null || currentGenericRuleEvent.RuleGuidsToDelete.Count == 0 || (!currentGenericRuleEvent.RuleGuidsToDelete.Any(r => r == rule.Guid)))
                                        && (rule.ActivationState != (ERuleActivationState)EActivationState.Off))
                                    {
                                        // On ajoute les statuts des règles qui n'ont pas changé
                                        currentGenericRuleEvent.RuleStates.Add(new SRuleState(rule.Guid, rule.Name, rule.ForwardNumber, rule.ActivationState));
                                    }

                                }
                                // The event carries UserGuid, not the dictionary key built by
                                // CRulesCache.GetID, so the receiver sees the user guid.
                                SendRuleStateEvent(currentGenericRuleEvent.UserGuid, currentGenericRuleEvent);

                            }
                        }
                        // This runs whether or not anything was sent. The first tick that finds
                        // the entry always ends it: the timer is stopped and disposed and the
                        // entry removed, so each timer fires at most once with effect.
                        if (_dicGenericRuleEvent[id].TimerSendEvents != null)
                        {
                            // -1 is Timeout.Infinite for both due time and period, so no further
                            // tick is queued before Dispose.
                            _dicGenericRuleEvent[id].TimerSendEvents.Change(-1, -1);
                            _dicGenericRuleEvent[id].TimerSendEvents.Dispose();
                        }
                        // After removal, a later Register creates a fresh entry whose InitialRules
                        // is null, so SetInitialRules must run again before CompareState records
                        // anything.
                        lock (_dicGenericRuleEvent)
                        {
                            _dicGenericRuleEvent.Remove(id);
                        }
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
                finally
                {
                    mutexID.ReleaseMutex();
                }
            }

        }


        /// <summary>
        /// Méthode permettant de récupérer les règles actuelles de l'utilisateur
        /// </summary>
        /// <param name="id">appGuid</param>
        /// <param name="initialRules">CRule initiales de l'utilisateur</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetInitialRules(String id, List<CRule> initialRules)
        {
            using (Mutex mutexID = CMutex.CreateOpenMutex(Application.ProductName + "_" + id))
            {
                mutexID.WaitOne();
                try
                {
                    // InitialRules is filled only once per entry. Later calls are ignored while
                    // the list exists, and it exists until TimerCallback removes the entry.
                    if (initialRules != null && _dicGenericRuleEvent.ContainsKey(id)
                        && _dicGenericRuleEvent[id] != null && _dicGenericRuleEvent[id].InitialRules == null && initialRules != null)
                    {
                        lock (_dicGenericRuleEvent[id])
                        {
                            CLogger.Info("SetInitialRules", new object[] { });
                            _dicGenericRuleEvent[id].InitialRules = new List<CRule>();
                            initialRules.ForEach(r =>
                                {
                                    // Each rule is stored as returned by CTools.CopyObject, not
                                    // the caller's instance.
                                    _dicGenericRuleEvent[id].InitialRules.Add(CTools.CopyObject<CRule, CRule>(r));
                                    CLogger.Info("Initial Rule [g:{0};n:{1};f:{2};a:{3}]", new object[] { r.Guid, r.Name, r.ForwardNumber, r.ActivationState });
                                });
                        }
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
                finally
                {
                    mutexID.ReleaseMutex();
                }
            }
        }
        /// <summary>
        /// Méthode permettant de récupérér les changements d'état des règles
        /// </summary>
        /// <param name="id">appGuid</param>
        /// <param name="rule">nouvelle rule à tester</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CompareState(String id, CRule rule)
        {
            using (Mutex mutexID = CMutex.CreateOpenMutex(Application.ProductName + "_" + id))
            {
                mutexID.WaitOne();
                try
                {
                    if (_dicGenericRuleEvent.ContainsKey(id)
                        && _dicGenericRuleEvent[id] != null && _dicGenericRuleEvent[id].InitialRules != null)
                    {
                        lock (_dicGenericRuleEvent[id])
                        {
                            CRule initialRule = _dicGenericRuleEvent[id].InitialRules.FirstOrDefault(r => r.Guid == rule.Guid);
                            if (initialRule != null)
                            {
                                CLogger.Info(id + "] testing: r1.Guid=" + initialRule.Guid + " -- r1.ActivationState=" + initialRule.ActivationState + " -- r2.ActiavtionState=" + rule.ActivationState, new object[] { });
                            }
                            // Si le statut est différent (On/Off) alors
                            // On ajoute le GUID dans la colletions des ID's des règles qui ont changé
                            if (initialRule != null && initialRule.ActivationState != rule.ActivationState)
                            {
                                if (_dicGenericRuleEvent[id].RuleStates == null)
                                {
                                    _dicGenericRuleEvent[id].RuleStates = new List<SRuleState>();
                                }
                                if (!_dicGenericRuleEvent[id].RuleStates.Any(rs => rs.RuleGuid == rule.Guid))
                                {
                                    _dicGenericRuleEvent[id].RuleStates.Add(new SRuleState(rule.Guid, rule.Name, rule.ForwardNumber, rule.ActivationState));
                                    CLogger.Info(id + "] next ajout rulestate:guid:{0} [name={1} number={2} activated={3}]", new object[] { rule.Guid, rule.Name, rule.ForwardNumber, rule.ActivationState });
                                }
                                else
                                {
                                    // RuleStates keeps one entry per rule guid. An existing entry
                                    // is taken out, given the latest values and added again, so it
                                    // moves to the end of the list.
                                    SRuleState initialRuleState = _dicGenericRuleEvent[id].RuleStates.FirstOrDefault(rs => rs.RuleGuid == rule.Guid);
                                    _dicGenericRuleEvent[id].RuleStates.Remove(initialRuleState);
                                    initialRuleState.Name = rule.Name;
                                    initialRuleState.ForwardNunber = rule.ForwardNumber;
                                    initialRuleState.ActivationState = rule.ActivationState;
                                    _dicGenericRuleEvent[id].RuleStates.Add(initialRuleState);
                                    CLogger.Info(id + "] next update rulestate:guid:{0} [name={1} number={2} activated={3}]", new object[] { rule.Guid, rule.Name, rule.ForwardNumber, rule.ActivationState });
                                }

                                // La rule vient de changer d'état on réinitialise le lancement du timer pour envoyer les évènements 5 secondes plus tard
                                if (_dicGenericRuleEvent[id].TimerSendEvents != null)
                                {
                                    // Every recorded change pushes the next tick 5 seconds ahead,
                                    // so a burst of edits yields one batch 5 seconds after the
                                    // last one.
                                    _dicGenericRuleEvent[id].TimerSendEvents.Change(5000, 5000);
                                }
                                // On supprime l'initial Rule et on remplace par la nouvelle
                                _dicGenericRuleEvent[id].InitialRules.Remove(initialRule);
                                _dicGenericRuleEvent[id].InitialRules.Add(rule);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
                finally
                {
                    mutexID.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Méthode permettant de notifier un POST
        /// </summary>
        /// <param name="id">appGuid</param>
        /// <param name="rule">rule</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddAdminRule(String id, CRule rule)
        {
            using (Mutex mutexID = CMutex.CreateOpenMutex(Application.ProductName + "_" + id))
            {
                mutexID.WaitOne();
                try
                {
                    if (_dicGenericRuleEvent.ContainsKey(id) && _dicGenericRuleEvent[id] != null)
                    {
                        lock (_dicGenericRuleEvent[id])
                        {
                            if (_dicGenericRuleEvent[id].RulesToAdd == null)
                            {
                                _dicGenericRuleEvent[id].RulesToAdd = new List<CRule>();
                            }
                            // On supprime tout d'abord la règles dans la liste des règles en ajout quand elle est modifiée
                            if (rule.RuleType == ERuleType.rtTimeWindow && _dicGenericRuleEvent[id].RulesToAdd.Any(r => r.Guid == rule.Guid))
                            {
                                _dicGenericRuleEvent[id].RulesToAdd.RemoveAt(_dicGenericRuleEvent[id].RulesToAdd.FindIndex(r => r.Guid == rule.Guid));
                            }
                            // Si la règle à supprimer est dans la liste alors on l'enlève puisque c'est une règle qui n'était pas existante précédemment
                            // Sinon on ajoute dans la liste des règles supprimées
                            if (_dicGenericRuleEvent[id].RuleGuidsToDelete != null && _dicGenericRuleEvent[id].RuleGuidsToDelete.Contains(rule.Guid))
                            {
                                _dicGenericRuleEvent[id].RuleGuidsToDelete.Remove(rule.Guid);
                            }
                            // Si la règle ne contient pas la règle alors on l'ajoute dans la liste des règles en ajout
                            else if (rule.RuleType == ERuleType.rtTimeWindow && !_dicGenericRuleEvent[id].RulesToAdd.Any(r => r.Guid == rule.Guid))
                            {
                                _dicGenericRuleEvent[id].RulesToAdd.Add(rule);
                            }
                            // On réinitialise le timer pour notifier les changements 5 secondes plus tard
                            if (_dicGenericRuleEvent[id].TimerSendEvents != null)
                            {
                                _dicGenericRuleEvent[id].TimerSendEvents.Change(5000, 5000);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
                finally
                {
                    mutexID.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Méthode permettant de notifier un DELETE
        /// </summary>
        /// <param name="id">appGuid</param>
        /// <param name="rule">rule</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RemoveAdminRule(String id, CRule rule)
        {
            using (Mutex mutexID = CMutex.CreateOpenMutex(Application.ProductName + "_" + id))
            {
                mutexID.WaitOne();
                try
                {
                    if (_dicGenericRuleEvent.ContainsKey(id) && _dicGenericRuleEvent[id] != null)
                    {
                        lock (_dicGenericRuleEvent[id])
                        {
                            if (_dicGenericRuleEvent[id].RuleGuidsToDelete == null)
                            {
                                _dicGenericRuleEvent[id].RuleGuidsToDelete = new List<string>();
                            }
                            // On supprime la règle de la liste si elle y est
                            if (_dicGenericRuleEvent[id].RuleGuidsToDelete.Contains(rule.Guid))
                            {
                                _dicGenericRuleEvent[id].RuleGuidsToDelete.Remove(rule.Guid);
                            }
                            // Si la règles à supprimé appartient à la liste des règles en ajout alors on la supprime puisque l'utilisateur n'avait pas eu le temps de l'enregistrer
                            // Sinon on l'ajoute dans la liste
                            if (rule.RuleType == ERuleType.rtTimeWindow && _dicGenericRuleEvent[id].RulesToAdd != null
                                && _dicGenericRuleEvent[id].RulesToAdd.Any(r => r.Guid == rule.Guid))
                            {
                                _dicGenericRuleEvent[id].RulesToAdd.RemoveAt(_dicGenericRuleEvent[id].RulesToAdd.FindIndex(r => r.Guid == rule.Guid));
                            }
                            else if (!_dicGenericRuleEvent[id].RuleGuidsToDelete.Contains(rule.Guid))
                            {
                                _dicGenericRuleEvent[id].RuleGuidsToDelete.Add(rule.Guid);
                            }
                            // On réinitialise le timer pour notifier les changements 5 secondes plus tard
                            if (_dicGenericRuleEvent[id].TimerSendEvents != null)
                            {
                                _dicGenericRuleEvent[id].TimerSendEvents.Change(5000, 5000);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
                finally
                {
                    mutexID.ReleaseMutex();
                }
            }
        }

    }
}
