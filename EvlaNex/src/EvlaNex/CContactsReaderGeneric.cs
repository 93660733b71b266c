/*
 * Loads a telephone-directory DLL named in the directory record into its own AppDomain through a
 * proxy, then turns the JSON contact arrays it returns into contacts. Connect must run first to
 * build the domain and proxy. OpenDatabase then fills users with one JSON string per key: "master"
 * for a native directory, or a user Guid for a TWS one. CountContacts and GetContacts parse those
 * strings. GetContacts stores each JSON object in the shared dict field before building a contact,
 * and getFieldRawValue reads from dict, so field reads answer for the object set last. Disconnect
 * unloads the domain.
 */
using System;
using System.Reflection;
using System.IO;
using System.Collections;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using SelleNia;
using TWS_Constants;
using TWS_Database;
using TWS_Logger;
using TWS_Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ContactsReaderProxy;
using System.Runtime.CompilerServices;

namespace EvlaNex
{
    public class CContactsReaderGeneric : CContactsReaderBase, IContactsReader
    {    
        /// <summary>
        /// Maps "master" or a user Guid to the JSON string the proxy returned for it; OpenDatabase
        /// rebuilds it from scratch each time.
        /// </summary>
        private Dictionary<string, string> users;
        private AppDomain _appDomain;
        private AssemblyContactsProxy _genericFunctions = null;
        /// <summary>
        /// The JSON object currently being converted; it is overwritten before every yielded
        /// contact.
        /// </summary>
        private Dictionary<string, object> dict = null;
        private List<JArray> pool = null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Connect()
        {
            // Get the DLL path
            string filePath = getDLLPath();

            // Calls on _genericFunctions cross into this separate domain, so unloading it in
            // Disconnect also drops the loaded DLL.
            _appDomain = AppDomain.CreateDomain("loader");
            _genericFunctions = (AssemblyContactsProxy)_appDomain.CreateInstanceAndUnwrap(typeof(AssemblyContactsProxy).Assembly.FullName, typeof(AssemblyContactsProxy).FullName);
            _genericFunctions.LoadAssembly(filePath);
            _genericFunctions.ConfigureDirectory(_directory);
        }



		[MethodImpl(MethodImplOptions.NoInlining)]
		private string getDLLPath()
		{
			// The five fields are checked in this order and the first match wins. For example, a
			// Host of "TWS_Telephonbuch_A.dll" is used even if Database also matches, because the
			// check is case-insensitive.
			string[] keys = new string[] { _directory.Filter, _directory.Host, _directory.Domain, _directory.ConnectionString, _directory.Database };
			string path = null;

			foreach (string s in keys)
			{
				if (!String.IsNullOrWhiteSpace(s)
                    && s.ToLower().StartsWith("tws_telephonbuch") && s.ToLower().EndsWith(".dll"))
				{
					path = s;
					break;
				}
			}

			if (String.IsNullOrWhiteSpace(path))
				throw new Exception("Can't find telephone directory DLL filename in database fields");

			// The file name is resolved under the config path's contact-class folder and must
			// already exist there.
			string dllPath = Path.Combine(CContext.ConfigPath, CConstants.CONTACT_CLASS_DIR, path);

			if (!File.Exists(dllPath))
				throw new Exception(dllPath + " does not exist");
			return dllPath;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public void OpenDatabase()
        {
            users = new Dictionary<string, string>();

            // A native directory needs one call that returns every contact, while a TWS directory
            // needs one call per user of this domain.
            if (_directory.Type == EDirectoryType.NATIVE)
            {
                string json = _genericFunctions.ConnectPublic2();
                users.Add("master", json);
            }
            else if (_directory.Type == EDirectoryType.TWS)
            {
                // Only users of this domain with a non-null Emails list are loaded, and only Guid,
                // Emails and UserInfos are projected.
                CContact[] dbUsers = CContext.Database.Queryable<CContact>().Where(c => c.IsUser && c.Emails != null && c.DomainGuid == _directory.DomainGuid).Select(c => new CContact() { Guid = c.Guid, Emails = c.Emails, UserInfos = c.UserInfos }).ToArray();
                foreach (CContact user in dbUsers)
                {
                    string uname = user.UserInfos.Username;
                    string email = null;
                    if (user.Emails != null && user.Emails.Count > 0)
                    {
                        // Only the first email is passed on; it stays null when the list is empty.
                        email = user.Emails[0].Value;
                    }
                    
                    string json = _genericFunctions.ConnectPrivate2(user.Guid, uname, email);
                    // Dictionary.Add throws if the same Guid appears twice.
                    users.Add(user.Guid, json);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int? CountContacts()
        {
            // The result is the sum of the array lengths; for example, arrays of 3 and 2 items
            // give 5. A blank JSON string throws instead of counting zero, and JSON that is not an
            // array fails the cast.
            int count = 0;
            foreach (KeyValuePair<string, string> kvp in users)
            {
                if (String.IsNullOrWhiteSpace(kvp.Value))
                    throw new Exception("CountContacts failed, no information");

                JArray arr = (JArray)JsonConvert.DeserializeObject(kvp.Value);
                count += arr.Count;
            }

            return count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<CContact> GetContacts()
        {
            foreach (KeyValuePair<string, string> kvp in users)
            {
                if (String.IsNullOrWhiteSpace(kvp.Value))
                    throw new Exception("CountContacts failed, no information");

                JArray arr = (JArray)JsonConvert.DeserializeObject(kvp.Value);
                
                    
        
                    // Iteration is lazy, so each object is stored in dict only when the caller
                    // asks for the next contact; this keeps dict in step with the contact being
                    // built.
                    foreach (JObject obj in arr)
                    {
                        dict = obj.ToObject<Dictionary<string, object>>();
                        // The "master" key is passed as null, and any other key is passed as the
                        // owning user's Guid.
                        yield return getCurrentContact(kvp.Key == "master" ? null : kvp.Key);
                    }
                
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string getFieldRawValue(string fieldName, string fieldMap, CContact currentContact)
        {
            string o = null;
            // Returns null when no object is current, the field is missing, its value is null, or
            // its value is a JSON array. Other values go through ToString, so a JSON number 5
            // gives "5".
            if (dict != null && dict.ContainsKey(fieldName))
            {

                if (dict[fieldName] != null)
                {
                    if (!(dict[fieldName] is JArray))
                    {
                        o = dict[fieldName].ToString();
                        
                    }
                }
            }

            return o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Disconnect()
        {
            // Unloads the domain together with the proxy, so proxy calls cannot be made after
            // this.
            AppDomain.Unload(_appDomain);
        }

        public override CDirectory Template
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The default is a native directory with priority 10 and an empty field map.
                CDirectory dir = new CDirectory();
                dir.Priority = 10;
                dir.Type = EDirectoryType.NATIVE;
                dir.Fields = new CContact();
                return dir;
            }
        }
    }
}
