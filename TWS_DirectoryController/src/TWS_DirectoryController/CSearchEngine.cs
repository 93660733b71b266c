/*
 * Keeps a shared in-memory cache of contacts loaded from the database and answers autocomplete
 * searches against it. Init first applies the settings-driven directory steps, then fills the
 * cache. The search filters the cached list word by word. More than 30 matches come back as a
 * single placeholder contact carrying the count, and no match gives null.
 */
using System;
using System.Collections.Generic;
using DorreNo;
using TWS_Interfaces;
using ZenvoTec.Datas;
using ZenvoTec.Managers;
using System.Linq;

namespace TWS_DirectoryController
{
    public class CSearchEngine
    {
        #region Singleton

        private static CSearchEngine _instance = null;

        /// <summary>
        /// Creates the single instance on first access.
        /// </summary>
        public static CSearchEngine Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new CSearchEngine();

                return _instance;
            }
        }


        /// <summary>
        /// Static cache shared by all callers; null until LoadContactsInCache runs, after which
        /// searches return an empty array only if the cache is empty.
        /// </summary>
        private static List<CContact> contacts = null;

        private CSearchEngine()
        {
        }

        #endregion

        public void Init()
        {
            // Runs SynchroniseOutlook when AuthDirOutlook is false and EraseContactsByDirectory
            // when AuthDirPbx is false, before caching, so the cache reflects those changes.
            if (!CContext.Controllers.Settings.AuthDirOutlook)
            {
                CDirectoryController directoryController = new CDirectoryController();
                directoryController.SynchroniseOutlook();
            }
            if (!CContext.Controllers.Settings.AuthDirPbx)
            {
                CDirectoryController directoryController = new CDirectoryController();
                directoryController.EraseContactsByDirectory();
            }
            LoadContactsInCache();
        }

        /// <summary>
        /// Méthode permettant de mettre en caches les contacts depuis la BDD
        /// </summary>
        public static void LoadContactsInCache()
        {
            CContact[] contacTs = CContactsManager.Load();
            // A fresh list is assigned even when Load returns null, so the cache becomes empty
            // rather than staying null.
            contacts = new List<CContact>();
            if (contacTs != null)
                contacts.AddRange(contacTs);
        }

        /// <summary>
        /// Méthode permettant de récupèrer l'AutoComplete
        /// </summary>
        /// <param name="search"></param>
        /// <param name="onlyTwsUsers"></param>
        /// <returns></returns>
        public CContact[] GetContactsAutoComplete2(string search, bool onlyTwsUsers, bool htmlResult)
        {
            List<CContact> trimContacts = new List<CContact>();

            // Check si le cache est dispo
            if(contacts == null || contacts.Count <= 0)
                return new CContact[0];

            search = search.Trim();
            // Splitting on a single space means doubled spaces yield empty words, which match
            // every contact because Contains("") is true.
            var searchElements = search.Split(' ');
            List<CContact> searchResultList = new List<CContact>(contacts);

            // Each word narrows the previous result, so all words must match. For "jean dup", a
            // contact is kept only if its first or last name contains "jean" and also "dup".
            foreach (var searchElem in searchElements)
            {
                // Query and names go through the same lowercase and accent removal, so "É" becomes
                // "é" and then "e" on both sides.
                var closure_searchElem = convertirChaineSansAccent(searchElem.ToLower());

                CContact[] local_arrSearchResult = 
                        (from z in searchResultList where convertirChaineSansAccent(z.Lastname.ToLower()).Contains(closure_searchElem)
                        || convertirChaineSansAccent(z.Firstname.ToLower()).Contains(closure_searchElem) select z).ToArray();

                searchResultList.Clear();

                searchResultList.AddRange(local_arrSearchResult);
            }

            // Filtering uses Lastname and Firstname, but sorting uses ContactLastName.
            if (searchResultList.Count > 30)
            {
                return createResult(searchResultList.Count);
            }
            else if (searchResultList.Count == 0)
                return null;
            else
                return searchResultList.OrderBy(u=>u.ContactLastName).ToArray();
        }

        private string convertirChaineSansAccent(string chaine)
        {
            string accentuees = "ÀÁÂÃÄÅàáâãäåÒÓÔÕÖØòóôõöøÈÉÊËèéêëÌÍÎÏìíîïÙÚÛÜùúûüÿÑñÇç";
            string sansAccents = "AAAAAAaaaaaaOOOOOOooooooEEEEeeeeIIIIiiiiUUUUuuuuyNnCc";

            char[] accent = sansAccents.ToCharArray();
            char[] non_accent = accentuees.ToCharArray();

            // Characters are paired by index, so both strings must stay the same length. For
            // example, "hélène" becomes "helene".
            for (int a = 0; a < accentuees.Length; a++)
            {
                chaine = chaine.Replace(non_accent[a].ToString(), accent[a].ToString());
            }
            return chaine;
        }

        /// <summary>
        /// Création du faux résultat affichant le nombre de contacts trouvés dans le champ lastName
        /// </summary>
        /// <param name="resultCount"></param>
        /// <returns>Le contact contenant le nombre de contacts trouvés</returns>
        private CContact[] createResult(int resultCount)
        {
            List<CContact> cListe = new List<CContact>();
            CContact uneFiche = new CContact();

            // Only ResultCount is set; the caller tells this entry apart from real contacts by
            // that field.
            uneFiche.ResultCount = resultCount;

            cListe.Clear();
            cListe.Add(uneFiche);
            return cListe.ToArray();
        }
    }

}
