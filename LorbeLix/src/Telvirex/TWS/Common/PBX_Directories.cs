/*
 * Answers PBX directory web-service calls by looking up contacts in a MongoDB contact store and
 * returning them as XML (name search) or as a one-row DataSet (reverse lookup of a calling
 * number). Static state is built by the first instance and shared by all later ones: configuration
 * limits, the Mongo connection, the NOMINT/NOMEXT service accounts and the directory connectors
 * that map a PBX address to a domain. Each request first resolves the account to search as, from
 * the device number or else from the calling PBX address. It then gets that account's authorized
 * directories, queries contacts, merges the per-directory records of each person and formats the
 * result.
 */
using Prironor.Trace;
using MongoDB.Bson;
using MongoDB.Driver;
using MongoDB.Driver.Builders;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Security;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Services;
using TWS_Constants;
using SelleNia;
using TWS_Database;
using LorbeLix;
using TWS_Factory;

using System.Xml;



namespace Telvirex.TWS.Common
{

    /// <summary>
    /// Web service exposing GetEntryExt and GetName. The runtime creates a new instance per call,
    /// so the constructor's setup and list refresh run on every request, while the static fields
    /// carry state between requests.
    /// </summary>
    [WebService(Namespace = "http://www.telvirex.fr", Description = "TWS Server service annuaire PBX")]
    [WebServiceBinding(ConformsTo = WsiProfiles.None)]

    public class PBX_Directories : System.Web.Services.WebService
    {
        /// <summary>
        /// Licence count, set back to 1 by every constructor and otherwise written only by
        /// refreshLicences.
        /// </summary>
        static private int nbLicense = 1;
        /// <summary>
        /// Guards the one-time static setup. It is set only after the Mongo database is obtained,
        /// so a setup that throws earlier is tried again by the next instance.
        /// </summary>
        static private bool _initiated = false;
        /// <summary>
        /// Default result cap read from the nbMax app setting. GetEntryExt uses it when the caller
        /// passes 0 and returns null when it is negative.
        /// </summary>
        static private int myNbMax;
        /// <summary>
        /// Read from the limitMax app setting during static setup.
        /// </summary>
        static private int limitMax;
        /// <summary>
        /// Set from the ShowTWSUsers app setting, where any nonzero integer gives true; it stays
        /// false when the setting is absent.
        /// </summary>
        static private bool showTWSUsers = false;
        /// <summary>
        /// Accounts whose username starts with NOMINT, case-insensitive. They are reloaded by
        /// refreshUserList and searched on behalf of a PBX when no device user is found.
        /// </summary>
        static private CContact[] usersNOMINT = null;
        /// <summary>
        /// Accounts whose username starts with NOMEXT, case-insensitive, loaded and used the same
        /// way as usersNOMINT.
        /// </summary>
        static private CContact[] usersNOMEXT = null;
        static private CContact[] usersPBX = null;
        /// <summary>
        /// Directory connectors read from CContext.Database. getUserByUsersList matches their Ip
        /// against the caller's address to find the caller's domain.
        /// </summary>
        static private CDirectoryServerA5000[] directoryConnectors = null;
        /// <summary>
        /// When true, GetEntryExt also passes each normalized number through
        /// NormalizeNumberFromPbxToCaller. It is read once from the TWS_EDY-noPrefix parameter,
        /// which defaults to true.
        /// </summary>
        static private bool noPrefix = true;
        /// <summary>
        /// Protects only the request counter; the other static fields are written without it.
        /// </summary>
        static private readonly object _lock = new object();
        /// <summary>
        /// Next request number to hand out, shared by all instances.
        /// </summary>
        static private int newRequestId = 0;
        /// <summary>
        /// Number tagging every log line of this instance, so interleaved requests can be told
        /// apart in the trace.
        /// </summary>
        private int requestId;
        /// <summary>
        /// Instance creation time, used by GetName to log the elapsed time of the whole web call
        /// and not just the lookup.
        /// </summary>
        private DateTime dtStartWs;
        private DateTime dtStartRq;
        private DateTime dtEndRq;
        /// <summary>
        /// Database named TWS_CONTACTS on the shared server, used for the regex-based queries on
        /// the CContact collection.
        /// </summary>
        static private MongoDatabase targetDatabase;
        static private MongoServer mongoServer;
        /// <summary>
        /// Caller address given by the ip constructor. When null, getUserByUsersList falls back to
        /// the address of the current HTTP request.
        /// </summary>
        private string clientIp;

        /// <summary>Service called outside a web request (QuateNor): ip is the address of the PBX that asks.</summary>
        public PBX_Directories(string ip) : this()
        {
            // Assigned after this() has already run setup and the list refresh; neither of those
            // reads clientIp.
            clientIp = ip;
        }

        /// <summary>
        /// Assigns a request number, performs the one-time static setup on first use, then reloads
        /// the account and connector lists. Any exception is only logged, so the instance is still
        /// created and later calls run against whatever static state already exists.
        /// </summary>
        public PBX_Directories()
        {
            try
            {
                // Taken before the lock, so the TimeSpan in the Start log includes any wait for
                // the counter.
                DateTime dtEnd = DateTime.Now;
                dtStartWs = dtEnd;

                lock (_lock)
                {
                    dtStartWs = DateTime.Now;
                    // Post-increment: the first instance gets 0, the next 1, and so on.
                    requestId = newRequestId++;
                }

                
                ClTrace.WriteLine("Request {0} - {1} - PBX_Directories()->Start: initiated: {2} nbLicence: {3} /////////////////////////////////////////////",
                   new object[] 
                    {
                        requestId,
                        timeLog(dtEnd),
                        _initiated,
                        nbLicense
                    });
                
                nbLicense = 1;

                if (!_initiated)
                {
                    CFactory.Init();
                    // int.Parse throws when the setting is missing or not numeric; the outer catch
                    // then leaves _initiated false.
                    myNbMax = int.Parse(System.Configuration.ConfigurationManager.AppSettings["nbMax"]);
                    limitMax = int.Parse(System.Configuration.ConfigurationManager.AppSettings["limitMax"]);

                    if (System.Configuration.ConfigurationManager.AppSettings["ShowTWSUsers"] != null)
                        showTWSUsers = Convert.ToBoolean(int.Parse(System.Configuration.ConfigurationManager.AppSettings["ShowTWSUsers"]));

                    noPrefix = CContext.Controllers.Parameters.GetValue<bool>("TWS_EDY-noPrefix", true, null, null);

                    string connectionString = getConnectionString();
                    var uri = new Uri(connectionString);
                    string[] login = uri.UserInfo.Split(new char[] { ':' });
                    mongoServer = MongoServer.Create(new MongoServerSettings
                    {
                        Server = uri.Port > 0 ? new MongoServerAddress(uri.Host, uri.Port) : new MongoServerAddress(uri.Host),
                        SafeMode = SafeMode.True,
                        DefaultCredentials = login.Length > 1 ? new MongoCredentials(login[0], login[1], true) : null
                    });
                    targetDatabase = mongoServer.GetDatabase("TWS_CONTACTS");
                    _initiated = true;
                }

                
                // Runs on every construction, so each request reloads the account lists and
                // directory connectors from the databases.
                refreshUserList(false, requestId);

                ClTrace.WriteLine("Request {0} - {1} - PBX_Directories()->End //////////////////////////////////////////////////////////////////////////",
                    new object[]
                    {
                        requestId,
                        timeLog(dtEnd),
                    });
            }
            catch (Exception ex)
            {
                // Only the message is logged; the caller still receives a usable instance.
                ClTrace.WriteLine("PBX_Directories()->Exception: {0}", new object[] { ex.Message });
            }
        }

        /// <summary>
        /// Reads mongodb.xml from the configuration folder and returns the text of its first
        /// connectionString element, at any depth. A missing file, invalid XML or a missing element
        /// throws; that is logged, and a local default URI is returned instead.
        /// </summary>
        private string getConnectionString()
        {
            try
            {
                string MongoConfigFile = CPathManager.GetConfigPath() + Path.DirectorySeparatorChar + "mongodb.xml";
                XmlDocument xmlDoc = new System.Xml.XmlDocument();
                xmlDoc.Load(MongoConfigFile);
                XmlNode node = xmlDoc.SelectSingleNode("//connectionString");
                return node.InnerText;
            }
            catch (Exception ex)
            {
                ClTrace.WriteLine("Exeception: {0}", new object[] { ex.Message });
                // This fallback has no user info, so the constructor connects without credentials.
                return "mongodb://localhost/?safe=true";
            }
        }

        /// <summary>
        /// Returns the first IPv4 address of the HTTP caller, or, failing that, the first IPv4
        /// address of this server. It returns an empty string when neither host has one.
        /// HttpContext.Current must be set, so this only works inside a web request.
        /// </summary>
        public static string GetClientIpAddress()
        {
            string ipAddress = string.Empty;
            string host = HttpContext.Current.Request.UserHostAddress;
            // UserHostAddress is normally a literal address, which Dns.GetHostAddresses returns as
            // is without a name lookup.
            IPAddress[] ips = Dns.GetHostAddresses(host);

            for (int i = 0; i < ips.Length; ++i)
            {
                IPAddress ip = ips[i];
                // "InterNetwork" is the AddressFamily name for IPv4, so IPv6 addresses are
                // skipped.
                if (ip.AddressFamily.ToString() == "InterNetwork")
                {
                    ipAddress = ip.ToString();
                    break;
                }
            }

            if (ipAddress != string.Empty)
            {
                return ipAddress;
            }

            // Reached when the caller has no IPv4 address; the server's own address is then used
            // for matching.
            ips = Dns.GetHostAddresses(Dns.GetHostName());

            for (int i = 0; i < ips.Length; ++i)
            {
                IPAddress ip = ips[i];
                if (ip.AddressFamily.ToString() == "InterNetwork")
                {
                    ipAddress = ip.ToString();
                    break;
                }
            }
            return ipAddress;
        }

        /// <summary>
        /// Builds the log prefix from the current time, its milliseconds and the milliseconds
        /// elapsed since dtStart, padded to six digits. For example, 1234.2 ms elapsed is shown as
        /// "TimeSpan:001234".
        /// </summary>
        private static string timeLog(DateTime dtStart)
        {
            return DateTime.Now.ToLongTimeString() + "-" + DateTime.Now.Millisecond.ToString() + " - TimeSpan:" + (DateTime.Now - dtStart).TotalMilliseconds.ToString("000000");
        }

        /// <summary>
        /// Forces a reload of the shared lists, logging the time and using -1 as the request number
        /// in the trace.
        /// </summary>
        private static void SomethingsCache_UPDATE(string guid)
        {
            ClTrace.WriteLine("PBX_Directories->SomethingsCache_UPDATE(): {0}", new System.Object[] { DateTime.Now.ToLongTimeString() + "-" + DateTime.Now.Millisecond });
            refreshUserList(true, -1);
        }

        /// <summary>
        /// Reloads usersNOMINT and usersNOMEXT with anchored, case-insensitive regex queries on
        /// UserInfos.Username. It also reloads directoryConnectors from CContext.Database. Each
        /// list is replaced as a whole array.
        /// </summary>
        private static void refreshUserList(bool force, int requestId)
        {
            DateTime dtEnd = DateTime.Now;

            ClTrace.WriteLine("Request {0} - {1} - refreshUserList()->Start: force: {2}",
                    new object[]
                    {
                        requestId,
                        timeLog(dtEnd),
                        force
                    });

            // SafeMode.True makes the driver confirm operations on this collection handle.
            var col = targetDatabase.GetCollection<CContact>("CContact", SafeMode.True);
            IMongoQuery query = new QueryDocument();
            // Setting force here makes every call reload all three lists, whatever the caller
            // passed.
            force = true;
            
            if (usersNOMINT == null || force)
            {
                // The "^" anchor means only usernames that begin with NOMINT match, for example
                // "nomint_site1", and not ones that merely contain it.
                query = Query.Matches("UserInfos.Username", BsonRegularExpression.Create(new Regex("^NOMINT", RegexOptions.IgnoreCase)));
                usersNOMINT = col.Find(query).ToArray();
            }

            if (usersNOMEXT == null || force)
            {
                query = Query.Matches("UserInfos.Username", BsonRegularExpression.Create(new Regex("^NOMEXT", RegexOptions.IgnoreCase)));
                usersNOMEXT = col.Find(query).ToArray();
            }


            if (directoryConnectors == null || force)
            {
                // Loads every directory connector with no filter; getUserByUsersList later scans
                // this array in order.
                directoryConnectors = CContext.Database.Queryable<CDirectoryServerA5000>().AsQueryable().ToArray();
            }


            ClTrace.WriteLine("Request {0} - {1} - refreshUserList()->End: force: {2}",
                new object[]
                    {
                        requestId,
                        timeLog(dtEnd),
                        force
                    });
        }

        /// <summary>
        /// Scans the rows of a licence table for the "TWS-EDY" application and copies its
        /// AvailableLicences value into the shared nbLicense. Any exception is logged and leaves
        /// the count unchanged.
        /// </summary>
        private void refreshLicences()
        {
            DateTime dtStart = DateTime.Now;

            try
            {
                ClTrace.WriteLine("Request {0} - {1} - refreshLicences()->Start",
                    new object[] 
                    {
                        requestId,
                        timeLog(dtStart),
                    });

                DataTable dt = null;

                // If several rows name TWS-EDY, the last one read sets the count.
                foreach (DataRow Row in dt.Rows)
                {
                    if ((Row["Application"] as string) == "TWS-EDY")
                    {
                        nbLicense = (int) Row["AvailableLicences"];
                    }
                }
            }
            catch (Exception Ex)
            {
                ClTrace.WriteLine("PBX_Directories->refreshLicences()->Exception: {0}-{1}", new object[] { DateTime.Now.ToLongTimeString() + "-" + DateTime.Now.Millisecond, Ex.Message });
            }


            ClTrace.WriteLine("Request {0} - {1} - refreshLicences()->End",
                    new object[]
                    {
                        requestId,
                        timeLog(dtStart),
                    });
        }


        /// <summary>
        /// Finds the contact that owns a device number in the calling PBX's domain. The NOMINT
        /// account bound to the caller is tried first, then the NOMEXT one, and only its DomainGuid
        /// is used. It returns null when no account is bound or the number is not both a device and
        /// a contact phone in that domain; it also returns null when any step throws.
        /// </summary>
        private CContact getUserByDevice(string Device)
        {
           
            CContact user = null;
            
            CContact userFound = null;
            DateTime dtStart = DateTime.Now;

            try
            {
                ClTrace.WriteLine("Request {0} - {1} - getUserByDevice()->Start",
                    new object[] 
                        {
                            requestId,
                            timeLog(dtStart)
                        });


                // A NOMINT account is preferred; the NOMEXT list is searched only when no NOMINT
                // account matches the caller.
                userFound = getUserByUsersList(usersNOMINT);
                if (userFound == null)
                {
                    userFound = getUserByUsersList(usersNOMEXT);
                }


                if (userFound != null)
                {
                    CDevice foundDevice = CContext.Controllers.Admin.GetDeviceByNumber(Device, userFound.DomainGuid, EGuidType.Undefined);
                    // FirstOrDefault keeps only the first contact returned for the number, or null
                    // when there is none.
                    CContact thisContact = CContext.Controllers.Contacts.GetByPhoneNumber(Device, userFound.DomainGuid, true, null).FirstOrDefault();

                    // Both checks must succeed; a number that is a device but has no contact, or
                    // the reverse, yields null.
                    if (foundDevice != null && thisContact != null)
                        user = thisContact;
                }
            }
            catch (Exception Ex)
            {
                ClTrace.WriteLine("PBX_Directories->getUserByDevice()->Exception: {0}-{1}", new object[] { DateTime.Now.ToLongTimeString() + "-" + DateTime.Now.Millisecond, Ex.Message });
                return null;
            }

            ClTrace.WriteLine("Request {0} - {1} - getUserByDevice()->End",
                        new object[]
                        {
                            requestId,
                            timeLog(dtStart)
                        });

            return user;
            
        }

       
        /// <summary>
        /// Picks the account from the given list that serves the calling PBX. If a directory
        /// connector has the caller's IP, the first account in that connector's domain is returned.
        /// Otherwise the first account whose own UserInfos.Ip equals the caller's IP is returned.
        /// It returns null when nothing matches. The caller's IP comes from clientIp, else from the
        /// HTTP request.
        /// </summary>
        private CContact getUserByUsersList(CContact[] users)
        {
            DateTime dtStart = DateTime.Now;

            ClTrace.WriteLine("Request {0} - {1} - getUserByUsersList()->Start",
               new object[] 
                    {
                        requestId,
                        timeLog(dtStart)
                    });

           

            string IP = clientIp ?? GetClientIpAddress();
            string guidDomainPbx = null;

            // client IP is within a domain
            foreach (CDirectoryServerA5000 directoryConnector in directoryConnectors)
            {
                // The first connector with a matching Ip wins. For example, with connectors A→D1
                // and A→D2, a call from A resolves to domain D1.
                if (directoryConnector.Ip == IP)
                {
                    guidDomainPbx = directoryConnector.DomainGuid;
                    break;
                }
            }

            // Once a connector matches, per-account IPs are not consulted, even if no account in
            // that domain exists.
            if (guidDomainPbx != null)
            {
                foreach (CContact user in users)
                {
                    if (user.DomainGuid == guidDomainPbx)
                    {
                        ClTrace.WriteLine("Request {0} - {1} - getUserByUsersList()->End",
                        new object[] 
                        {
                            requestId,
                            timeLog(dtStart)
                        });

                        return user;
                    }
                }
            }
            else
            {
                // The fallback for a PBX with no connector: the address stored on the account
                // itself must equal the caller's address exactly, as a string.
                foreach (CContact user in users)
                {
                    if (user.UserInfos.Ip == IP)
                    {
                        ClTrace.WriteLine("Request {0} - {1} - getUserByUsersList()->End",
                        new object[] 
                        {
                            requestId,
                            timeLog(dtStart)
                        });

                        return user;
                    }
                }
            }

            ClTrace.WriteLine("Request {0} - {1} - getUserByUsersList()->End",
                new object[] 
                {
                    requestId,
                    timeLog(dtStart)
                });

            return null;
        }

        /// <summary>
        /// Returns dir1 in full, followed by the items of dir2 not already present, keeping their
        /// order. A null array counts as empty. Example: ["a","b","a"] and ["b","c"] give
        /// ["a","b","a","c"]; duplicates inside dir1 stay, and two nulls give an empty array.
        /// </summary>
        private string[] unionArrayString(string[] dir1, string[] dir2)
        {
            try
            {
                DateTime dtStart = DateTime.Now;
                
                ClTrace.WriteLine("Request {0} - {1} - unionArrayString()->Start",
                    new object[] 
                    {
                        requestId,
                        timeLog(dtStart)
                    });


                List<string> dir = new List<string>();

                if (dir1 != null)
                {
                    foreach (string d in dir1)
                    {
                        dir.Add(d);
                    }
                }

                if (dir2 != null)
                {
                    foreach (string d in dir2)
                    {
                        // List.Contains is a linear scan, so the cost grows with the product of
                        // the two lengths.
                        if (!dir.Contains(d))
                            dir.Add(d);
                    }
                }


                ClTrace.WriteLine("Request {0} - {1} - unionArrayString()->End",
                    new object[] 
                    {
                        requestId,
                        timeLog(dtStart)
                    });
                return dir.ToArray();
            }

            catch (Exception Ex)
            {
                ClTrace.WriteLine("PBX_Directories->unionArrayString()->Exception: {0}-{1}", new object[] { DateTime.Now.ToLongTimeString() + "-" + DateTime.Now.Millisecond, Ex.Message });
                // On exception the caller receives null rather than a partial union.
                return null;
            }

        }


        /// <summary>
        /// Name search for a PBX. The account is resolved from the device number, or else, when
        /// Guid is "nomint" or "nomext" (any case), from the matching service account bound to the
        /// caller. Its authorized directories are then searched with the filters, and the contacts
        /// are returned as DataSet/diffgram/Directory XML with one Records element per contact. It
        /// returns null on a negative nbMax setting or on any exception.
        /// </summary>
        [WebMethod(Description = "Retourne une liste de contacts")]
        public XmlDocument GetEntryExt(string Guid, string Device, string Filters, string ParamAbo, int nbMax)
        {
            try
            {
                CContact[] entries = null;

                string responseText = "<DataSet><diffgram><Directory>";

                String domainGuidPbx = null;
                
                DateTime dtStart = DateTime.Now;

                ClTrace.WriteLine("Request {0} - {1} - GetEntryExt()->Start",
                    new object[] 
                    {
                        requestId,
                        timeLog(dtStart)
                    });
                
                CContact userFound = null;

                // Filters holds "key=value" pairs separated by semicolons, for example
                // "lastname=Du;company=Acme". A null Filters throws here, and the outer catch
                // returns null.
                string[] tabFilters = Filters.Split(";".ToCharArray());

                // Pour éviter que le plug-in s'arrete (bug) si le fichier web.config n'est pas bien rempli
                if (myNbMax < 0)
                    return null;


                // A caller passing 0 gets the configured cap; any other value, including a
                // negative one, is passed on to getContacts as is.
                if (nbMax == 0) nbMax=myNbMax;

               
                // A known device takes precedence over the Guid argument, which is only consulted
                // when no device user is found.
                userFound = getUserByDevice(Device);

                if (userFound != null)
                {
                    string[] guidsAuthorizedDirectories = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(userFound.Guid, EGuidType.Directory);
                    domainGuidPbx = userFound.DomainGuid;
                    entries = getContacts(userFound.Guid, guidsAuthorizedDirectories, userFound.DomainGuid, tabFilters, nbMax);
                }
                else if (Guid != null && Guid.ToLower() == "nomint")
                {
                    // Unlike getUserByDevice, this uses the service account itself as the
                    // searching user, so its own directory authorizations apply.
                    userFound = getUserByUsersList(usersNOMINT);
                    if (userFound != null)
                    {
                        domainGuidPbx = userFound.DomainGuid;
                        string[] guidsAuthorizedDirectories = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(userFound.Guid, EGuidType.Directory);
                        entries = getContacts(userFound.Guid, guidsAuthorizedDirectories.ToArray(), userFound.DomainGuid, tabFilters, nbMax);
                    }
                }
                else if (Guid != null && Guid.ToLower() == "nomext")
                {
                    userFound = getUserByUsersList(usersNOMEXT);
                    if (userFound != null)
                    {
                        domainGuidPbx = userFound.DomainGuid;
                        string[] guidsAuthorizedDirectories = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(userFound.Guid, EGuidType.Directory);
                        entries = getContacts(userFound.Guid, guidsAuthorizedDirectories.ToArray(), userFound.DomainGuid, tabFilters, nbMax);
                    }


                }

                
                // When no account or no entry is found, the response is still valid XML with an
                // empty Directory element.
                if (entries != null && entries.Length > 0)
                {
                    // sort contacts by lastname,firstname
                    ClTrace.WriteLine("PBX_Directories->GetEntryExt()->result count=" + entries.Length, new object[0]);
                    // The sort key is "Lastname Firstname", so people with the same last name are
                    // then ordered by first name.
                    entries = entries.OrderBy(c => c.Lastname + " " + c.Firstname).ToArray();

                    foreach (CContact entry in entries)
                    {
                        string record = "<Records>";

                        // SecurityElement.Escape turns <, >, &, " and ' into entities so contact
                        // data cannot break the XML; a null value returns null, which concatenates
                        // as an empty element.
                        record += "<LastName>" + SecurityElement.Escape(entry.Lastname) + "</LastName>";
                        record += "<FirstName>" + SecurityElement.Escape(entry.Firstname) + "</FirstName>";
                        record += "<Company>" + SecurityElement.Escape(entry.Company) + "</Company>";
                        
                        if (entry.Phones != null)
                        {
                            foreach (CContactInfo phone in entry.Phones)
                            {
                                try
                                {
                                    if (phone != null)
                                    {
                                        // A missing RedList is treated as "N" and written back
                                        // onto the phone object, so the check below never sees
                                        // null.
                                        if (phone.RedList == null)
                                            phone.RedList = "N";
                                    }

                                    if (phone != null)
                                    {
                                        // Numbers marked "y" or "Y" are left out of the response
                                        // entirely.
                                        if (phone.RedList.ToLower() != "y")
                                        {
                                            // The stored number is normalized with the dialing
                                            // plan of the domain of the account found earlier, not
                                            // the contact's own domain.
                                            string sPhone = CContext.Controllers.DialingPlan.NormalizeNumber(domainGuidPbx, phone.Value, EDialingPlanRuleType.Phone, EDialingPlanRuleDirection.Normalized, true);
                                            
                                            if(noPrefix)
                                                sPhone = CContext.Controllers.DialingPlan.NormalizeNumberFromPbxToCaller(domainGuidPbx, sPhone);

                                            sPhone = SecurityElement.Escape(sPhone);

                                            // The element is chosen by key prefix,
                                            // case-insensitive: home gives Home, work gives
                                            // Office, mobile gives Mobile, and any other key also
                                            // gives Office. A null key throws and only that phone
                                            // is skipped.
                                            if (phone.Key.ToLower().StartsWith("home"))
                                            {
                                                record += "<Home>" + sPhone + "</Home>";
                                            }
                                            else if (phone.Key.ToLower().StartsWith("work"))
                                            {
                                                record += "<Office>" + sPhone + "</Office>";
                                            }
                                            else if (phone.Key.ToLower().StartsWith("mobile"))
                                            {
                                                record += "<Mobile>" + sPhone + "</Mobile>";
                                            }
                                            else
                                            {

                                                record += "<Office>" + sPhone + "</Office>";
                                            }
                                        }
                                    }
                                }
                                catch (System.Exception Ex)
                                {
                                    // The error is logged and the loop moves on, so one bad phone
                                    // does not drop the rest of the record.
                                    ClTrace.WriteLine("PBX_Directories->GetEntryExt()->phones->" + Ex.Message, new object[0]);
                                }
                               
                            }
                        }

                        // Only the first custom field is exported, as Private0.
                        if (entry.Customs != null && entry.Customs.Count > 0)
                            record+= "<Private0>" + SecurityElement.Escape(entry.Customs[0].Value) + "</Private0>";

                        record += "</Records>";

                        responseText += record;
                     }
                }
                
                ClTrace.WriteLine("Request {0} - {1} - GetEntryExt()->End",
                    new object[] 
                    {
                        requestId,
                        timeLog(dtStart)
                    });

                responseText += "</Directory></diffgram></DataSet>";

                XmlDocument xmlDoc = new XmlDocument();
                // Re-parsing the string checks that it is well-formed XML; a parse error is caught
                // below and yields null.
                xmlDoc.LoadXml(responseText);
                return xmlDoc;

            }
            catch (Exception Ex)
            {
                ClTrace.WriteLine("PBX_Directories->GetEntryExt()->Exception: {0}-{1}", new object[] { DateTime.Now.ToLongTimeString() + "-" + DateTime.Now.Millisecond, Ex.Message });
            }

            // Reached only after an exception has been logged.
            return null;
        }

       
        /// <summary>
        /// Queries Mongo for contacts in the given directories that are either shared (no owner) or
        /// owned by userGuid, narrowed by the filters. The limit applies to contact documents
        /// before they are reduced to distinct PersonGuids, so fewer than nbMax people can come
        /// back; in MongoDB a limit of 0 means no limit. CContext.Controllers.Contacts.GetPeople
        /// then merges each person, and the result is sorted by last and first name. It returns
        /// null on any exception.
        /// </summary>
        private CContact[] getContacts(string userGuid, string[] directoriesGuid, string domainGuid, string[] filters, int nbMax)
        {
            try
            {
                CContact[] entries = null;
                var date1 = DateTime.Now;

                ClTrace.WriteLine("Request {0} - {1} - getContacts()->Start",
                    new object[] 
                    {
                        requestId,
                        timeLog(date1)
                    });


                var col = targetDatabase.GetCollection<CContact>("CContact", SafeMode.True);
                IMongoQuery query = new QueryDocument();


                // add common conditions shared by all fields
                query = Query.In("DirectoryInfos.DirectoryGuid", new BsonArray(directoriesGuid));

                // A null OwnerGuid marks a shared entry; an entry owned by another user never
                // matches.
                query = Query.And(
                        query,
                        Query.Or(
                            Query.EQ("DirectoryInfos.OwnerGuid", BsonNull.Value),
                            Query.EQ("DirectoryInfos.OwnerGuid", new BsonString(userGuid))
                        )
                    );


                // filters
                foreach (string tabfilter in filters)
                {
                    // Only the first two parts are used: "lastname=a=b" filters on "a", and a pair
                    // without "=" or with an empty value is ignored.
                    string[] tv = tabfilter.Split("=".ToCharArray());
                    if (tv.Length >= 2)
                    {
                        if (!string.IsNullOrEmpty(tv[1]))
                        {
                            // Keys are case-insensitive; keys other than firstname, lastname and
                            // company are silently ignored, and every accepted filter is ANDed to
                            // the query.
                            switch (tv[0].ToLower())
                            {
                                case "firstname":
                                    // The value is escaped and anchored, giving a case-insensitive
                                    // prefix match: "du" matches "Dupont", and a "." in the input
                                    // only matches a literal dot.
                                    query = Query.And(query, Query.Matches("Firstname", BsonRegularExpression.Create(new Regex("^" + Regex.Escape(tv[1]), RegexOptions.IgnoreCase))));
                                    break;
                                case "lastname":
                                    query = Query.And(query, Query.Matches("Lastname", BsonRegularExpression.Create(new Regex("^" + Regex.Escape(tv[1]), RegexOptions.IgnoreCase))));
                                    break;
                                case "company":
                                    query = Query.And(query, Query.Matches("Company", BsonRegularExpression.Create(new Regex("^" + Regex.Escape(tv[1]), RegexOptions.IgnoreCase))));
                                    break;
                            }
                        }
                    }
                }


                // ramener les guids des contacts
               
                var guidsPeople = col.Find(query)
                    .SetLimit(nbMax)
                    .ToList()
                    .Select(c => c.PersonGuid)
                    .Distinct().ToArray();


                // merge contacts by person
                entries = CContext.Controllers.Contacts.GetPeople(userGuid, guidsPeople, null);
               
                // sort contacts by lastname,firstname
                entries = entries.OrderBy(c => c.Lastname + " " + c.Firstname).ToArray();
                ClTrace.WriteLine("Request {0} - {1} - getContacts()->End",
                        new object[] 
                        {
                             requestId,
                            timeLog(date1)
                        });

                return entries;
            }
            catch (Exception Ex)
            {
                ClTrace.WriteLine("PBX_Directories->getContacts()->Exception: {0}-{1}", new object[] { DateTime.Now.ToLongTimeString() + "-" + DateTime.Now.Millisecond, Ex.Message });
                return null;
            }
        }

        /// <summary>
        /// Attaches the searching user's personal data (display name, default phone, contact lists)
        /// to each person, mutating and returning the same array. When contactsPerso is null, the
        /// user's CPersonalContact records for these persons are loaded first; a supplied array is
        /// used as given.
        /// </summary>
        private CContact[] fillPersonalInfos(string guidUser, CContact[] people, CPersonalContact[] contactsPerso)
        {
            if (contactsPerso == null)
            {
                var guidsPeople = people.Select(p => p.PersonGuid).ToArray();
                var qBsonPg = CContext.Database.Queryable<CPersonalContact>()
                                .Where(pc => pc.OwnerGuid == guidUser && guidsPeople.Contains<string>(pc.PersonGuid));

                contactsPerso = qBsonPg.ToArray();
            }

            foreach(var person in people)
            {
                // The first personal record for the person is used; people without one keep their
                // PersonalInfos unchanged.
                CPersonalContact personalInfo = contactsPerso.Where(pc => pc.PersonGuid == person.PersonGuid).FirstOrDefault();
                if( personalInfo != null )
                {
                    person.PersonalInfos = new CPersonalInfos()
                                           {
                                               DisplayName = personalInfo.DisplayName,
                                               DefaultPhone = personalInfo.DefaultPhone,
                                               ContactsListsGuids = personalInfo.ContactsListsGuids.ToList()
                                           };
                }
            }

            return people;
        }


        /// <summary>
        /// Merges the contacts of each person into one new contact. Its directories are ordered by
        /// the directory cache's Priority, and the first non-empty value wins for each scalar
        /// field. List entries are added unless their raw value is already present, and each added
        /// entry gets its label and type from its directory's field definitions. Phones are
        /// compared by their stored value, without normalization.
        /// </summary>
        private CContact[] mergeContacts0(ICollection<CContact> contacts)
        {
            // Each distinct PersonGuid gives one merged contact; the returned array keeps the
            // order in which the groups first appear.
            var groupedPersons = contacts.ToArray().GroupBy(c => c.PersonGuid).ToArray();

            List<CContact> mergedContacts = new List<CContact>();

            foreach (var groupedPerson in groupedPersons)
            {
                // Ascending priority: a directory with priority 1 is merged before one with
                // priority 2, so its names and fields win.
                var persons = groupedPerson.OrderBy(c => CContext.Caches.Directory.Get(c.DirectoryInfos.DirectoryGuid).Priority).ToList();

                CContact mergedPerson = new CContact();
                mergedPerson.PersonGuid = groupedPerson.Key;
                mergedPerson.MergedInfos = new CMergedInfos();

                // These three lists stay parallel: index i of each refers to the same source
                // contact.
                mergedPerson.MergedInfos.DirectoriesGuids = persons.Select(c => c.DirectoryInfos.DirectoryGuid).ToList();
                mergedPerson.MergedInfos.DirectoriesNames = persons.Select(c => CContext.Caches.Directory.Get(c.DirectoryInfos.DirectoryGuid).Name).ToList();
                mergedPerson.MergedInfos.ContactsGuids = persons.Select(c => c.Guid).ToList();


                foreach (CContact person in persons)
                {
                    // Only empty values are filled, so the first directory in priority order that
                    // has a value supplies it.
                    if (string.IsNullOrEmpty(mergedPerson.Firstname))
                        mergedPerson.Firstname = person.Firstname;
                    if (string.IsNullOrEmpty(mergedPerson.Lastname))
                        mergedPerson.Lastname = person.Lastname;
                    if (string.IsNullOrEmpty(mergedPerson.Company))
                        mergedPerson.Company = person.Company;
                    if (string.IsNullOrEmpty(mergedPerson.Picture))
                        mergedPerson.Picture = person.Picture;
                    if (string.IsNullOrEmpty(mergedPerson.DomainGuid))
                        mergedPerson.DomainGuid = person.DomainGuid;


                    if (person.Phones != null)
                    {
                        foreach (CContactInfo phone in person.Phones)
                        {
                            // Blank values are dropped, and a value already taken from a
                            // higher-priority directory is not added twice.
                            if (!string.IsNullOrWhiteSpace(phone.Value) && !mergedPerson.Phones.Exists(ci => ci.Value == phone.Value))
                            {
                                var Field = CContext.Caches.Directory.Get(person.DirectoryInfos.DirectoryGuid).Fields.Phones.Where(ci => ci.Key == phone.Key).FirstOrDefault();
                                if (Field != null)
                                {
                                    phone.Label = Field.Label;
                                    phone.Type = Field.Type;
                                }
                                // A red-listed number is masked by overwriting both Value and
                                // RawValue on the source phone object, which is then shared by the
                                // merged contact.
                                if (phone.RedList == "Y")
                                    phone.Value = phone.RawValue = "*";

                                mergedPerson.Phones.Add(phone);
                            }
                        }
                    }

                    if (person.Emails != null)
                    {
                        foreach (CContactInfo email in person.Emails)
                        {
                            if (!string.IsNullOrWhiteSpace(email.Value) && !mergedPerson.Emails.Exists(ci => ci.Value == email.Value))
                            {
                                var Field = CContext.Caches.Directory.Get(person.DirectoryInfos.DirectoryGuid).Fields.Emails.Where(ci => ci.Key == email.Key).FirstOrDefault();
                                if (Field != null)
                                {
                                    email.Label = Field.Label;
                                    email.Type = Field.Type;
                                }

                                mergedPerson.Emails.Add(email);
                            }
                        }
                    }

                    if (person.Addresses != null)
                    {
                        foreach (CContactInfo address in person.Addresses)
                        {
                            if (!string.IsNullOrWhiteSpace(address.Value) && !mergedPerson.Addresses.Exists(ci => ci.Value == address.Value))
                            {
                                var Field = CContext.Caches.Directory.Get(person.DirectoryInfos.DirectoryGuid).Fields.Addresses.Where(ci => ci.Key == address.Key).FirstOrDefault();
                                if (Field != null)
                                {
                                    address.Label = Field.Label;
                                    address.Type = Field.Type;
                                }
                                mergedPerson.Addresses.Add(address);
                            }
                        }
                    }

                    if (person.Urls != null)
                    {
                        foreach (CContactInfo url in person.Urls)
                        {
                            if (!string.IsNullOrWhiteSpace(url.Value) && !mergedPerson.Urls.Exists(ci => ci.Value == url.Value))
                            {
                                var Field = CContext.Caches.Directory.Get(person.DirectoryInfos.DirectoryGuid).Fields.Urls.Where(ci => ci.Key == url.Key).FirstOrDefault();
                                if (Field != null)
                                {
                                    url.Label = Field.Label;
                                    url.Type = Field.Type;
                                }
                                mergedPerson.Urls.Add(url);
                            }
                        }
                    }

                    if (person.Customs != null)
                    {
                        foreach (CContactInfo custom in person.Customs)
                        {
                            if (!string.IsNullOrWhiteSpace(custom.Value) && !mergedPerson.Customs.Exists(ci => ci.Value == custom.Value))
                            {
                                var Field = CContext.Caches.Directory.Get(person.DirectoryInfos.DirectoryGuid).Fields.Customs.Where(ci => ci.Key == custom.Key).FirstOrDefault();
                                if (Field != null)
                                {
                                    custom.Label = Field.Label;
                                    custom.Type = Field.Type;
                                }
                                mergedPerson.Customs.Add(custom);

                            }

                        }
                    }

                    if (person.Presences != null)
                    {
                        foreach (var presence in person.Presences)
                        {
                            if (presence != null && !mergedPerson.Presences.Exists(p => p.Type == presence.Type))
                                mergedPerson.Presences.Add(presence);
                        }
                    }



                    // The merged contact ends with the latest UpdatedOn and the earliest CreatedOn
                    // of its sources.
                    if (mergedPerson.UpdatedOn == default(DateTime) || person.UpdatedOn > mergedPerson.UpdatedOn)
                        mergedPerson.UpdatedOn = person.UpdatedOn;

                    if (mergedPerson.CreatedOn == default(DateTime) || person.CreatedOn < mergedPerson.CreatedOn)
                        mergedPerson.CreatedOn = person.CreatedOn;


                    // The first source that has a username supplies the user identity: its
                    // UserInfos, Devices, Guid and DomainGuid replace whatever was merged so far,
                    // and its non-blank picture takes precedence.
                    if (person.UserInfos != null && !string.IsNullOrWhiteSpace(person.UserInfos.Username) && string.IsNullOrWhiteSpace(mergedPerson.UserInfos.Username))
                    {
                        mergedPerson.UserInfos = person.UserInfos;
                        mergedPerson.Devices = person.Devices;
                        mergedPerson.Guid = person.Guid;
                        mergedPerson.DomainGuid = person.DomainGuid;
                        if (!string.IsNullOrWhiteSpace(person.Picture))
                            mergedPerson.Picture = person.Picture;
                    }

                    if (person.ExternalUserInfos != null && person.ExternalUserInfos.Count > 0)
                    {
                        if (mergedPerson.ExternalUserInfos == null)
                            mergedPerson.ExternalUserInfos = new List<CExternalUserInfos>();

                        // Union keeps the existing order and drops entries the element type
                        // considers equal.
                        mergedPerson.ExternalUserInfos = mergedPerson.ExternalUserInfos.Union(person.ExternalUserInfos).ToList();
                    }

                }

                // Phones are ordered by CContactInfosComparer after all sources are merged.
                if (mergedPerson.Phones != null)
                    mergedPerson.Phones.Sort(new CContactInfosComparer());

                mergedContacts.Add(mergedPerson);
            }

            return mergedContacts.ToArray();
        }

        /// <summary>
        /// Reduces a number to the reverse-lookup form of the domain's dialing plan, so two
        /// spellings of the same number compare equal.
        /// </summary>
        private string nr(string guidDomain, string phoneNumber)
        {
            return CContext.Controllers.DialingPlan.NormalizeNumberForReverse(guidDomain, phoneNumber);
        }

        /// <summary>
        /// Copies the label and type from the contact's directory field definitions onto each
        /// phone, email, address, URL and custom entry whose key matches. Entries without a
        /// matching field keep their own. Any exception ends the method silently, so entries not
        /// yet reached keep their labels.
        /// </summary>
        private void fillLabels(CContact contact)
        {
            try
            {
                // A single cache lookup serves all five lists, since they all belong to the
                // contact's one directory.
                var Fields = CContext.Caches.Directory.Get(contact.DirectoryInfos.DirectoryGuid).Fields;
                if (contact.Phones != null)
                {
                    foreach (CContactInfo phone in contact.Phones)
                    {
                        var Field = Fields.Phones.Where(ci => ci.Key == phone.Key).FirstOrDefault();
                        if (Field != null)
                        {
                            phone.Label = Field.Label;
                            phone.Type = Field.Type;
                        }
                    }
                }

                if (contact.Emails != null)
                {
                    foreach (CContactInfo email in contact.Emails)
                    {
                        var Field = Fields.Emails.Where(ci => ci.Key == email.Key).FirstOrDefault();
                        if (Field != null)
                        {
                            email.Label = Field.Label;
                            email.Type = Field.Type;
                        }
                    }
                }

                if (contact.Addresses != null)
                {
                    foreach (CContactInfo address in contact.Addresses)
                    {
                        var Field = Fields.Addresses.Where(ci => ci.Key == address.Key).FirstOrDefault();
                        if (Field != null)
                        {
                            address.Label = Field.Label;
                            address.Type = Field.Type;
                        }
                    }
                }

                if (contact.Urls != null)
                {
                    foreach (CContactInfo url in contact.Urls)
                    {
                        var Field = Fields.Urls.Where(ci => ci.Key == url.Key).FirstOrDefault();
                        if (Field != null)
                        {
                            url.Label = Field.Label;
                            url.Type = Field.Type;
                        }
                    }
                }

                if (contact.Customs != null)
                {
                    foreach (CContactInfo custom in contact.Customs)
                    {
                        var Field = Fields.Customs.Where(ci => ci.Key == custom.Key).FirstOrDefault();
                        if (Field != null)
                        {
                            custom.Label = Field.Label;
                            custom.Type = Field.Type;
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        // Fusionne les tables contribuant à un contact en une seule instance
        // Les comparaisons de champs pour elimination des doublons se font après normalisation
        private CContact[] mergeContacts(ICollection<CContact> contacts)
        {
            // Same grouping and priority order as mergeContacts0, with three differences. Labels
            // are filled on every source entry before merging. Phones are compared after reverse
            // normalization. The merged contacts are finally sorted by MergedInfos.Priority, the
            // lowest DirectoryInfos.Priority among each person's sources.
            var groupedPersons = contacts.ToArray().GroupBy( c => c.PersonGuid ).ToArray();

            List<CContact> mergedContacts = new List<CContact>();

            foreach (var groupedPerson in groupedPersons)
            {
                // Ordering uses the directory cache's Priority, while the final sort uses the
                // contacts' own DirectoryInfos.Priority.
                var persons = groupedPerson.OrderBy(c => CContext.Caches.Directory.Get(c.DirectoryInfos.DirectoryGuid).Priority).ToList();

                CContact mergedPerson = new CContact();
                mergedPerson.PersonGuid = groupedPerson.Key;
                mergedPerson.MergedInfos = new CMergedInfos();

                mergedPerson.MergedInfos.DirectoriesGuids = persons.Select(c => c.DirectoryInfos.DirectoryGuid).ToList();
                mergedPerson.MergedInfos.DirectoriesNames = persons.Select(c => CContext.Caches.Directory.Get(c.DirectoryInfos.DirectoryGuid).Name).ToList();
                mergedPerson.MergedInfos.ContactsGuids = persons.Select(c => c.Guid).ToList();
                // Min over the group, so a person found in priority-1 and priority-3 directories
                // sorts as 1.
                mergedPerson.MergedInfos.Priority = persons.Min(c => c.DirectoryInfos.Priority);
       
                foreach (CContact person in persons)
                {
                    // Labels are set on the source objects, so they also appear on entries that
                    // are dropped as duplicates.
                    fillLabels(person);

                    if (string.IsNullOrEmpty(mergedPerson.Firstname))
                        mergedPerson.Firstname = person.Firstname;
                    if (string.IsNullOrEmpty(mergedPerson.Lastname))
                        mergedPerson.Lastname = person.Lastname;
                    if (string.IsNullOrEmpty(mergedPerson.Company))
                        mergedPerson.Company = person.Company;
                    if (string.IsNullOrEmpty(mergedPerson.Picture))
                        mergedPerson.Picture = person.Picture;
                    if (string.IsNullOrEmpty(mergedPerson.DomainGuid))
                        mergedPerson.DomainGuid = person.DomainGuid;
                    
                    
                    if (person.Phones != null)
                    {
                        foreach (CContactInfo phone in person.Phones)
                        {
                            // Both sides are normalized with the current source's domain: a number
                            // already kept from an earlier directory blocks any later spelling
                            // that normalizes to the same reverse form.
                            if (!string.IsNullOrWhiteSpace(phone.Value) && !mergedPerson.Phones.Exists(ci => nr(person.DomainGuid, ci.Value) == nr(person.DomainGuid, phone.Value)))
                            {
                                // Masking happens after the duplicate check, so later numbers are
                                // compared against "*" normalized, not against the hidden number.
                                if (phone.RedList == "Y")
                                    phone.Value = phone.RawValue = "*";

                                mergedPerson.Phones.Add(phone);
                            }
                        }
                    }

                   if (person.Emails != null)
                    {
                        foreach (CContactInfo email in person.Emails)
                        {
                            if (!string.IsNullOrWhiteSpace(email.Value) && !mergedPerson.Emails.Exists(ci => ci.Value == email.Value))
                            {
                                mergedPerson.Emails.Add(email);
                            }
                        }
                    }

                    if (person.Addresses != null)
                    {
                        foreach (CContactInfo address in person.Addresses)
                        {
                            if (!string.IsNullOrWhiteSpace(address.Value) && !mergedPerson.Addresses.Exists(ci => ci.Value == address.Value))
                            {
                                mergedPerson.Addresses.Add(address);
                            }
                        }
                    }

                    if (person.Urls != null)
                    {
                        foreach (CContactInfo url in person.Urls)
                        {
                            if (!string.IsNullOrWhiteSpace(url.Value) && !mergedPerson.Urls.Exists(ci => ci.Value == url.Value))
                            {
                                mergedPerson.Urls.Add(url);
                            }
                        }
                    }

                    if (person.Customs != null)
                    {
                        foreach (CContactInfo custom in person.Customs)
                        {
                            if (!string.IsNullOrWhiteSpace(custom.Value) && !mergedPerson.Customs.Exists(ci => ci.Value == custom.Value))
                            {
                                mergedPerson.Customs.Add(custom);
                            }
                        }
                    }

                    if (person.Presences != null)
                    {
                        foreach (var presence in person.Presences)
                        {
                            if (presence != null && !mergedPerson.Presences.Exists(p => p.Type == presence.Type))
                                mergedPerson.Presences.Add(presence);
                        }
                    }

                    if (mergedPerson.UpdatedOn == default(DateTime) || person.UpdatedOn > mergedPerson.UpdatedOn)
                        mergedPerson.UpdatedOn = person.UpdatedOn;

                    if (mergedPerson.CreatedOn == default(DateTime) || person.CreatedOn < mergedPerson.CreatedOn)
                        mergedPerson.CreatedOn = person.CreatedOn;


                    // As in mergeContacts0, the first source with a username supplies the user
                    // identity, and IsUser marks the merged contact as a user.
                    if (person.UserInfos != null && !string.IsNullOrWhiteSpace(person.UserInfos.Username) && string.IsNullOrWhiteSpace(mergedPerson.UserInfos.Username))
                    {
                        mergedPerson.IsUser = true;
                        mergedPerson.UserInfos = person.UserInfos;
                        mergedPerson.Devices = person.Devices;
                        mergedPerson.Guid = person.Guid;
                        mergedPerson.DomainGuid = person.DomainGuid;
                        if (!string.IsNullOrWhiteSpace(person.Picture))
                            mergedPerson.Picture = person.Picture;
                    }

                    if (person.ExternalUserInfos != null && person.ExternalUserInfos.Count > 0)
                    {
                        if (mergedPerson.ExternalUserInfos == null)
                            mergedPerson.ExternalUserInfos = new List<CExternalUserInfos>();

                        mergedPerson.ExternalUserInfos = mergedPerson.ExternalUserInfos.Union(person.ExternalUserInfos).ToList();
                    }
                }

                if (mergedPerson.Phones != null)
                    mergedPerson.Phones.Sort(new CContactInfosComparer());

                mergedContacts.Add(mergedPerson);
            }

            // OrderBy is a stable sort, so persons with equal priority keep their grouping order.
            var list = from c in mergedContacts
                       orderby c.MergedInfos.Priority
                       select c;

            return list.ToArray();
        }

        private static string getPersonGuid(CContact p)
        {
            return p.PersonGuid;
        }

        /// <summary>
        /// Loads every contact of the given persons that lies in a directory the user may read, and
        /// removes entries privately owned by another user. It then merges them per person and
        /// attaches the user's personal infos. It returns null on any exception.
        /// </summary>
        public CContact[] GetPeople(string guidUser, string[] guidsPeople, CPersonalContact[] personalContacts = null)
        {
            try
            {
                var guidsAuthorizedDirectories = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(guidUser, TWS_Constants.EGuidType.Directory);

                // Both lists are turned into "in" conditions of the database query, so an empty
                // guidsPeople yields no contacts.
                var qBson = from c in CContext.Database.Queryable<CContact>()
                            where (guidsPeople.Contains<string>(c.PersonGuid) && guidsAuthorizedDirectories.Contains<string>(c.DirectoryInfos.DirectoryGuid))
                            select c;

                
                var contacts = qBson.ToList();

                // Keeps shared entries (null owner) and the user's own private entries, the same
                // visibility rule getContacts puts in its query.
                contacts.RemoveAll(c => c.DirectoryInfos.OwnerGuid != null && c.DirectoryInfos.OwnerGuid != guidUser);

                var mergedContacts = mergeContacts(contacts);
                // A null personalContacts makes fillPersonalInfos load the user's records itself.
                mergedContacts = fillPersonalInfos(guidUser, mergedContacts, personalContacts);

                return mergedContacts;
            }
            catch (Exception ex)
            {
                ClTrace.WriteLine(ex.Message, new object[0]);
            }
            return null;
        }

        /// <summary>
        /// Reverse lookup of a phone number. With onlyUsers and a domain, it returns raw user
        /// contacts of that domain whose reverse list holds the number. Without onlyUsers and with
        /// a user, it finds matching persons in the authorized directories visible to that user and
        /// returns them merged by GetPeople. Any other combination throws not_enough_information;
        /// that exception, like every other, is logged and yields null.
        /// </summary>
        public CContact[] GetByPhoneNumber(string phoneNumber, string guidDomain, string[] guidsAuthorizedDirectories, bool onlyUsers = false, string guidUser = null)
        {
            CContact[] contacts;
            try
            {
                ClTrace.WriteLine("phoneNumber=" + phoneNumber + ", guidDomain=" + guidDomain + ", onlyUsers=" + onlyUsers + ", guidUser=" + guidUser, new object[0]);

                contacts = null;

                if (!string.IsNullOrWhiteSpace(guidDomain))
                {
                    // The number is normalized only when a domain is known; otherwise it must
                    // match a stored reverse form exactly as given.
                    phoneNumber = CContext.Controllers.DialingPlan.NormalizeNumberForReverse(guidDomain, phoneNumber);
                    ClTrace.WriteLine("normalized number=" + phoneNumber, new object[0]);
                }

                // Raw contacts are returned here, unmerged and without personal infos, unlike the
                // GetPeople branch below.
                if (onlyUsers && !string.IsNullOrEmpty(guidDomain))
                {
                    var qBson = from c in CContext.Database.Queryable<CContact>()
                                where c.DirectoryInfos.Reverses.Contains(phoneNumber) && ((c.UserInfos != null && c.UserInfos.Username != null) && c.DomainGuid == guidDomain)
                                select c;

                    contacts = qBson.ToArray();

                }
                else if (!onlyUsers && !string.IsNullOrEmpty(guidUser))
                {
                    // filtered by user's guid
                    var guidsPeopleBson = from c in CContext.Database.Queryable<CContact>()
                                          where (guidsAuthorizedDirectories.Contains(c.DirectoryInfos.DirectoryGuid) &&
                                                c.DirectoryInfos.Reverses.Contains(phoneNumber) &&
                                                (c.DirectoryInfos.OwnerGuid == null || c.DirectoryInfos.OwnerGuid == guidUser)
                                                )
                                          select c.PersonGuid;


                    // One person can be listed several times, once per matching contact; GetPeople
                    // receives the list as is.
                    var guidsPeople = guidsPeopleBson.ToArray();

                    contacts = GetPeople(guidUser, guidsPeople);
                }
                else
                    throw new TWS_Constants.CTwsException("not_enough_information");


                // Only the first result is logged, as a trace of what a caller will most likely
                // use.
                if (contacts != null && contacts.Length > 0)
                {
                    CContact contact = contacts.First();
                    ClTrace.WriteLine("first result=" + contact.Firstname + " " + contact.Lastname + " " + contact.Company, new object[0]);
                }

                return contacts;
            }
            catch (System.Exception ex)
            {
                ClTrace.WriteLine(ex.Message, new object[0]);
                return null;
            }
        }


        /// <summary>
        /// Reverse lookup for an incoming call. The searching account comes from the device number,
        /// or else from the NOMINT and NOMEXT accounts bound to the calling PBX. The first contact
        /// found becomes one row of table Table1 in DataSet NewDataSet. It returns null when Phone
        /// is empty, when nothing is found, or on any exception.
        /// </summary>
        [WebMethod(Description = "Retourne les informations trouvées dans TWS Reverse Directory")]
        public DataSet GetName(string Device, string Phone, string ParamAbo, int TypeAppel)
        {
            try
            {
                DateTime dtEnd = DateTime.Now;
                DateTime dtStart = DateTime.Now;

                ClTrace.WriteLine("Request {0} - {1} - GetName()->StartWS   ------------------------------------------------------------------",
                    new object[] 
                    {
                        requestId,
                        timeLog(dtStartWs)
                    });


                ClTrace.WriteLine("Request {0} - {1} - GetName()->Parameters-> Device:{1}, Phone:{2}, ParamAbo:{3}, TypeAppel:{4}",
                    new object[] 
                    {
                        requestId,
                        timeLog(dtStart),
                        Device,
                        Phone,
                        ParamAbo,
                        TypeAppel
                    });


                // An empty or null Phone is rejected before any lookup; the extra log arguments
                // are not all used by the format string.
                if (string.IsNullOrEmpty(Phone))
                {
                    ClTrace.WriteLine("Request {0} - GetName()->Parameters->Invalid",
                        new object[] 
                        {
                            requestId,
                            Device,
                            Phone,
                            ParamAbo,
                            TypeAppel
                        });

                    ClTrace.WriteLine("Request {0} - {1} - GetName()->End -------------------------------------------------------------------",
                        new object[] 
                        {
                            requestId,
                            timeLog(dtStartWs)
                        });

                    return null;
                }

                string domainGuid = string.Empty;
                DataSet dsEntry = null;
                CContact[] contacts = null;
                CContact user = null;

                // Locking on the CContact type object serializes the lookup across all instances
                // of this service, and across any other code that locks the same object.
                lock (typeof(TWS_Database.CContact))
                {

                    // Without a device, the lookup goes straight to the service-account fallback.
                    if (!string.IsNullOrEmpty(Device))
                        user = getUserByDevice(Device);

                    if (user != null)
                    {
                        domainGuid = user.DomainGuid;
                        string[] guidsAuthorizedDirectories = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(user.Guid, EGuidType.Directory);
                        contacts = GetByPhoneNumber(Phone, domainGuid, guidsAuthorizedDirectories, false, user.Guid);


                        ClTrace.WriteLine("Request {0} - {1} - GetName()->SearchReversesContactsByPhoneNumber->Start->End != NULL",
                            new object[] 
                            {
                                    requestId,
                                    timeLog(dtStart)
                            });
                    }
                    else
                    {
                        ClTrace.WriteLine("Request {0} - {1} - GetName()->SearchReversesContactsByPhoneNumber->Start->User == NULL",
                            new object[] 
                            {
                                    requestId,
                                    timeLog(dtStart)
                            });


                        CContact userNomInt;
                        CContact userNomExt;
                        // Both accounts are resolved against the caller's address independently,
                        // so zero, one or both may be found.
                        userNomInt = getUserByUsersList(usersNOMINT);
                        userNomExt = getUserByUsersList(usersNOMEXT);

                        ClTrace.WriteLine("Request {0} - {1} - GetName()->CDirectorySearch->()->User == NULL",
                            new object[] 
                            {
                                    requestId,
                                    timeLog(dtStart)
                            });


                        // With both accounts, the NOMINT domain is used and the two directory sets
                        // are combined. The search runs as the NOMINT user first, then as the
                        // NOMEXT user when the first returns an empty array.
                        if (userNomInt != null && userNomExt != null)
                        {
                            domainGuid = userNomInt.DomainGuid;
                            string[] guidsAuthorizedDirectoriesNomInt = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(userNomInt.Guid, EGuidType.Directory);
                            string[] guidsAuthorizedDirectoriesNomExt = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(userNomExt.Guid, EGuidType.Directory);
                            string[] guidsAuthorizedDirectories = unionArrayString(guidsAuthorizedDirectoriesNomInt, guidsAuthorizedDirectoriesNomExt);


                            // The user passed here decides which privately owned entries are
                            // visible, even though the directory list covers both accounts.
                            contacts = GetByPhoneNumber(Phone, domainGuid, guidsAuthorizedDirectories, false, userNomInt.Guid);

                            if (contacts.Count() == 0)
                                contacts = GetByPhoneNumber(Phone, domainGuid, guidsAuthorizedDirectories, false, userNomExt.Guid);
                        }
                        else if (userNomInt != null)
                        {
                            domainGuid = userNomInt.DomainGuid;
                            string[] guidsAuthorizedDirectories = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(userNomInt.Guid, EGuidType.Directory);
                            contacts = GetByPhoneNumber(Phone, domainGuid, guidsAuthorizedDirectories, false, userNomInt.Guid);
                        }
                        else if (userNomExt != null)
                        {
                            domainGuid = userNomExt.DomainGuid;
                            string[] guidsAuthorizedDirectories = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(userNomExt.Guid, EGuidType.Directory);
                            contacts = GetByPhoneNumber(Phone, domainGuid, guidsAuthorizedDirectories, false, userNomExt.Guid);
                        }


                        ClTrace.WriteLine("Request {0} - {1} - GetName()->SearchReversesContactsByPhoneNumber->End->User == NULL",
                                    new object[] 
                                    {
                                            requestId,
                                            timeLog(dtStart)
                                    });

                    }


                    // Only the first contact is exported; others found for the same number are
                    // ignored.
                    if (contacts != null && contacts.Length > 0)
                    {

                        if (contacts[0] != null)
                        {
                            // The DataSet and table names and the column set form the output
                            // shape; all columns are untyped strings.
                            dsEntry = new DataSet("NewDataSet");

                            DataTable dtEntry = new DataTable();
                            dtEntry.TableName = "Table1";

                            dtEntry.Columns.Add("Guid");
                            dtEntry.Columns.Add("Directory");
                            dtEntry.Columns.Add("ContactGuid");
                            dtEntry.Columns.Add("FirstName");
                            dtEntry.Columns.Add("LastName");
                            dtEntry.Columns.Add("Company");
                            dtEntry.Columns.Add("PhoneType");
                            dtEntry.Columns.Add("RedList");
                            dtEntry.Columns.Add("Private0");

                            DataRow drEntry = dtEntry.NewRow();

                            // Guid and Directory both carry the directory GUID of the first
                            // contact.
                            drEntry["Guid"] = contacts[0].DirectoryInfos.DirectoryGuid;
                            drEntry["Directory"] = contacts[0].DirectoryInfos.DirectoryGuid;
                            drEntry["ContactGuid"] = contacts[0].Guid;
                            drEntry["FirstName"] = contacts[0].Firstname;
                            drEntry["LastName"] = contacts[0].Lastname;
                            drEntry["Company"] = contacts[0].Company;

                            // Positionne la transposition de numero a 0 pour que SDS n'essai pas de transposer
                            drEntry["Redlist"] = "0";

                            if (contacts[0].Phones != null)
                            {
                                // The column was added as RedList; the DataRow indexer finds it
                                // case-insensitively. It is 0 when one of the contact's phones
                                // normalizes to the searched number and 1 otherwise, for example
                                // when the match came only from a reverse entry.
                                if (contacts[0].Phones.Exists(p => nr(domainGuid, p.Value) == nr(domainGuid, Phone)))
                                {
                                    drEntry["Redlist"] = "0";
                                }
                                else
                                {
                                    drEntry["Redlist"] = "1";
                                }
                            
                                // When several phones match, the last one in list order decides
                                // PhoneType.
                                foreach (TWS_Database.CContactInfo phone in contacts[0].Phones.Where(p => nr(domainGuid, p.Value) == nr(domainGuid, Phone)))
                                {
                                    // Codes by key prefix, case-insensitive: home gives 0, mobile
                                    // gives 2, and anything else, work included, gives 1.
                                    if (phone.Key.ToLower().StartsWith("home"))
                                        drEntry["PhoneType"] = 0;
                                    else if (phone.Key.ToLower().StartsWith("mobile"))
                                        drEntry["PhoneType"] = 2;
                                    else
                                        drEntry["PhoneType"] = 1;
                                }
                            }


                            // Only the first custom field is exported, as Private0, as in
                            // GetEntryExt.
                            if (contacts[0].Customs != null && contacts[0].Customs.Count > 0)
                                drEntry["Private0"] = contacts[0].Customs[0].Value;

                            dtEntry.Rows.Add(drEntry);

                            dsEntry.Tables.Add(dtEntry);

                            ClTrace.WriteLine("Request {0} - {1} - GetName()->End->Found:{2}", 
                                new object[] 
                                { 
                                    requestId,
                                    timeLog(dtStart),
                                    dtEntry.Rows.Count
                                });

                            ClTrace.WriteLine("Request {0} - {1} - GetName()->EndWS->Found:{2} -------------------------------------------------------------------", 
                                new object[] 
                                {
                                    requestId,
                                    timeLog(dtStartWs),
                                    dtEntry.Rows.Count
                                });
                        }

                        
                    }
                    else
                    {
                        ClTrace.WriteLine("Request {0} - {1} - GetName()->End->NoEntryFound",
                            new object[] 
                                { 
                                    requestId,
                                    timeLog(dtStart)
                                });

                        ClTrace.WriteLine("Request {0} - {1} - GetName()->EndWS->NoEntryFound -------------------------------------------------------------------",
                            new object[] 
                                {
                                    requestId,
                                    timeLog(dtStartWs)
                                });
                    }
                }

                // Null unless a first contact was found and its row built.
                return dsEntry;
            }
            catch (Exception Ex)
            {
                ClTrace.WriteLine("PBX_Directories->GetName()->Exception: {0}-{1}", new object[] { DateTime.Now.ToLongTimeString() + "-" + DateTime.Now.Millisecond, Ex.Message });
                return null;
            }
        }
    }
}
