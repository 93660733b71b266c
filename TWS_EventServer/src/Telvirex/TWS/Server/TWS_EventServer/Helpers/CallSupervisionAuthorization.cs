/*
 * Decides whether a user may supervise a given phone number by keeping a per-user cache of numbers
 * drawn from the user's caller-direct contact lists. FillForAll or Fill queue a rebuild through
 * m_Tasks, and FillTask computes and stores the normalized numbers. IsAuthorized reads the cache
 * and builds it synchronously on a miss. Domain-level permission comes from a parameter cached per
 * domain and only matters when CheckDomain is on. The caches are static, so every instance shares
 * them, and each constructor call empties them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using System.Collections.Concurrent;

using TWS_Constants;

using TWS_Logger;

using TWS_Database;
using SelleNia;
using SelleNia.Tasks;

namespace Telvirex.TWS.Server.TWS_EventServer.Helpers
{
    public class CallSupervisionAuthorization
    {
        private static CallSupervisionAuthorization m_Instance;
        
        /// <summary>
        /// Maps a user guid to its authorized numbers; the value is null when FillTask found no
        /// phones, which IsAuthorized treats as not authorized.
        /// </summary>
        private static ConcurrentDictionary<string, List<string>> m_AuthorizedOrigins; //<UserGuid(ou peut etre guid sip), List<Numbers> >

        /// <summary>
        /// Holds the per-domain result of the Callsupervision_AUTORISATION parameter, filled on
        /// first lookup by GetDomainAutorisation and read from then on.
        /// </summary>
        private static ConcurrentDictionary<string, bool> m_DictDomainAutorisation;

        /// <summary>
        /// Created only when still null, unlike the dictionaries, so a new instance keeps the same
        /// task queue.
        /// </summary>
        private static CSmartMultiTasks<string> m_Tasks = null;

        /// <summary>
        /// Stays null until CheckDomain is first read, then holds the parameter value for the rest
        /// of the process.
        /// </summary>
        static private bool? m_CheckDomain = null;

        /// <summary>
        /// Obtenir une instance unique de la classe CallSupervisionAuthorization.
        /// </summary>
        public static CallSupervisionAuthorization Instance
        {
            get
            {
                // Creation is lazy; the setter lets another instance replace the shared one, while
                // the static dictionaries remain whichever ones the last constructor built.
                if (m_Instance == null)
                {
                    m_Instance = new CallSupervisionAuthorization();
                }
                return m_Instance;
            }
            set
            {
                m_Instance = value;
            }
        }

        public static bool CheckDomain
        {
            get
            {
                if (m_CheckDomain == null)
                {
                    // The parameter is read only once; a missing value gives false, which turns
                    // domain checks off in IsAuthorized.
                    m_CheckDomain = CContext.Controllers.Parameters.GetValue<bool>(cnst.Callsupervision_AUTO_DOMAIN_AUTORIZATION, false);
                }
                return (bool)m_CheckDomain;
            }
        }

        public CallSupervisionAuthorization()
        {
            // Reassigning the static caches here drops every cached user and domain result
            // whenever a new instance is built.
            m_AuthorizedOrigins = new ConcurrentDictionary<string, List<string>>();
            m_DictDomainAutorisation = new ConcurrentDictionary<string, bool>();

            if (m_Tasks == null)
            {
                m_Tasks = new CSmartMultiTasks<string>();
            }

            // Update notifications for a caller guid refresh that caller's numbers.
            CContext.Controllers.Update.Subscribe(EUpdateWhat.UPDATE_CALLER_GUID_DIRECT_CONTACTLIST, HandleCallerGuidUpdatePermission);
        }

      

        private void HandleCallerGuidUpdatePermission(string callerGuid)
        {
            // Only users already in the cache are rebuilt; others load on their first IsAuthorized
            // call.
            if (!string.IsNullOrEmpty(callerGuid) && m_AuthorizedOrigins.ContainsKey(callerGuid))     //mise a jour seulement si il y en a besoin
            {
                Fill(callerGuid);
            }
        }

        private bool GetDomainAutorisation(string guidDomain)
        {
            // Defaults to true when the cache dictionary is null, so the domain is allowed.
            bool bAutorisation = true;

            if (m_DictDomainAutorisation != null)
            {
                if(!m_DictDomainAutorisation.ContainsKey(guidDomain))
                {
                    // The parameter default is false, so a domain with no setting denies
                    // supervision, and that denial is cached.
                    bAutorisation = CContext.Controllers.Parameters.GetValue<bool>(cnst.Callsupervision_AUTORISATION,false,guidDomain);
                    m_DictDomainAutorisation.TryAdd(guidDomain, bAutorisation);
                }
                else
                {
                    bAutorisation = m_DictDomainAutorisation[guidDomain];
                }
            }
            return bAutorisation;
        }

        public void FillForAll()
        {
            List<CContact> contactList = new List<CContact>();
            // Walks companies, then their domains, keeping contacts only from domains that
            // GetDomainAutorisation allows.
            CCompany[] companies = CContext.Controllers.Admin.GetCompanies();
            if (companies != null && companies.Length > 0)
            {
                foreach (var company in companies)
                {
                    CDomain[] domains = CContext.Controllers.Admin.GetDomainsByCompany(company.Guid);
                    if (domains != null && domains.Length > 0)
                    {
                        foreach (var domain in domains)
                        {
                            if (GetDomainAutorisation(domain.Guid))
                            {
                                //récupérer tous les contacts du domain sans le filtre du shared
                                contactList.AddRange(CContext.Controllers.Contacts.GetByDomain(domain.Guid, true));
                            }
                        }
                    }
                }
            }

            if (contactList.Count > 0)
            {
                // Guids are de-duplicated so that a contact found in several domains is passed to
                // Fill once; Fill also skips guids already held by m_Tasks.
                contactList.Select(c => c.Guid).Distinct().ToList().ToList().ForEach(c => Fill(c));
            }
        }

        /// <summary>
        /// Suppression et réinitialisation des numéros associés à un appelant
        /// </summary>
        public void Fill(string guidUser)
        {
            // Work is queued rather than run here, so callers return before the cache is rebuilt.
            if (!m_Tasks.Contains(guidUser))
            {
                m_Tasks.Enqueue(guidUser, FillTask);
            }
        }

        public void FillTask(string guidUser)
        {

            try
            {
                if (!string.IsNullOrEmpty(guidUser))
                {
                    DateTime dtBegin = DateTime.Now;

                    //récupérer les contacts associés aux répertoires
                    List<CContact> lstContacts = new List<CContact>();
                    //récupérer les répertoires appelant direct présents dans les répertoires
                    IEnumerable<CContactsList> callerDirectLists = CContext.Controllers.ContactsLists.GetByUser(guidUser);
                    // Only lists flagged IsInCaller count; the user's other contact lists add no
                    // numbers.
                    if (callerDirectLists != null && callerDirectLists.Count() > 0)
                    {
                        callerDirectLists = callerDirectLists.Where(l => l.IsInCaller);
                    }

                    //synthèse des contacts associé aux répertoires appelant
                    if (callerDirectLists != null && callerDirectLists.Count() > 0)
                    {
                        foreach (CContactsList callerDirectList in callerDirectLists)
                        {
                            lstContacts.AddRange(CContext.Controllers.ContactsLists.GetPeopleByContactsListByUser(guidUser, callerDirectList.Guid));
                        }
                    }

                    //Récupération de tous les numéros des contacts

                    IEnumerable<string> phones = null;

                    if (lstContacts.Count() > 0)
                    {
                        string domainGuid = "";

                        IQueryable<CContact> query = CContext.Database.Queryable<CContact>();
                        // The user's own contact gives the domain whose dialing plan normalizes
                        // numbers; if no contact is found, domainGuid stays empty.
                        var contactUserCaller = query.FirstOrDefault(c => c.Guid == guidUser);
                        if (contactUserCaller != null)
                        {
                            domainGuid = contactUserCaller.DomainGuid;
                        }
                        
                        // Each number is converted from caller to PBX form and back to caller
                        // form, so different spellings of one number reach the single form that
                        // IsAuthorized compares against; Distinct runs on the phone objects before
                        // this conversion.
                        phones = lstContacts.SelectMany(c => c.Phones).Distinct().Select(c => CContext.Controllers.DialingPlan.NormalizeNumberFromPbxToCaller(domainGuid, CContext.Controllers.DialingPlan.NormalizeNumberFromCallerToPbx(domainGuid, c.Value)));
                    }

                    //ajouter les infos à la liste

                    if (phones != null && phones.Count() > 0)
                    {

                        AddNumbers(guidUser, phones.ToList());
                    }
                    else
                    {
                        // A null entry is still stored so the user counts as cached and
                        // IsAuthorized does not rebuild on every call.
                        AddNumbers(guidUser, null);
                    }

                    int countNb = 0;

                    if (phones != null && phones.Count() > 0)
                    {
                        countNb = phones.Count();
                    }

                    TimeSpan spanTask = (DateTime.Now - dtBegin);
                    CLogger.Info("CallSupervisionAuthorization.FillTask : guidUser => " + guidUser + "	NumberCount => " + countNb + "	InTimeMs => " + spanTask.TotalMilliseconds + "ms", new object[0]);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }


        }

        private void AddNumbers(string guid, List<string> lstNumbers)
        {
            if (m_AuthorizedOrigins != null)
            {
                // The whole list is replaced and never merged with earlier numbers.
                m_AuthorizedOrigins.AddOrUpdate(guid, lstNumbers, (c, x) =>
                {
                    return lstNumbers;
                });
            }
        }

        /// <summary>
        /// Détermine si un utilisateur donnée peut superviser le numéro spécifié
        /// </summary>
        public bool IsAuthorized(string guidDomain ,string guidUser, string number)
        {

            DateTime dtBegin = DateTime.Now;

            // Starts as true, so with CheckDomain on and either no domain found or a domain whose
            // permission is false, the method returns true without looking at numbers.
            bool bAutorized = true;
            // A blank or whitespace-only number is never authorized.
            if (!string.IsNullOrEmpty(number.Trim()))
            {
                string domainGuid = guidDomain;
                // When the caller gives no domain, it is looked up from the user's contact record,
                // but only when domain checks are on.
                if (CheckDomain && string.IsNullOrEmpty(domainGuid))
                {
                    //Récupérer le guid du domain pour l'utilisateur connecté
                    IQueryable<CContact> query = CContext.Database.Queryable<CContact>();
                    var contactUser = query.FirstOrDefault(c => c.Guid == guidUser);
                    if (contactUser != null)
                    {
                        domainGuid = contactUser.DomainGuid;
                    }
                }
                if (CheckDomain==false || !string.IsNullOrEmpty(domainGuid))
                {
                    if(CheckDomain == false || GetDomainAutorisation(domainGuid))
                    {
                        // From this point the answer is false unless the cached list holds the
                        // number.
                        bAutorized = false;
                        if (m_AuthorizedOrigins != null)
                        {
                            if (!m_AuthorizedOrigins.ContainsKey(guidUser))
                            {
                                // A cache miss is filled synchronously on this thread instead of
                                // through the queue.
                                FillTask(guidUser);
                            }

                            if (m_AuthorizedOrigins.ContainsKey(guidUser))
                            {
                                List<string> lstAuthorisation = m_AuthorizedOrigins[guidUser];

                                if (lstAuthorisation != null && lstAuthorisation.Count > 0)
                                {
                                    // This is an exact string match: number is compared as passed,
                                    // untrimmed and unnormalized, so it matches only if it already
                                    // has the form FillTask stored.
                                    bAutorized = lstAuthorisation.Contains(number);
                                }
                            }
                        }
                    }

                }
            }
            else
            {
                bAutorized = false;
            }

            // Elapsed time and the result are logged for every call that reaches this point.
            TimeSpan span = (DateTime.Now - dtBegin);
            CLogger.Info("CallSupervisionAuthorization.IsAuthorized : guidUser => " + guidUser + "	number => " + number + "	InTimeMs => " + span.TotalMilliseconds + "ms" + "	Result => " + bAutorized.ToString(), new object[0]);
            return bAutorized;
        }
    }
}
