/*
 * Wraps a SOAP client for Salesforce: an instance builds the service client, optionally behind a
 * proxy, logs in to get a session, then runs SOQL queries against Contact and Event records and
 * returns them as DataTables. Connection must be called before any query, because it sets the
 * endpoint and session header that the query calls use. Each query method builds a SOQL string
 * with a "*" placeholder. ExecuteQuery swaps that placeholder for the requested field list, pages
 * through all results and hands the records to CUtils to flatten into columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TWS_Logger;
using System.Data;
using System.Net;

namespace ZaldeVex
{
    public class CSalesForce
    {
        private SforceService _ws;
        private String _serverURL;

        public CSalesForce()
        {
            init(null, 0);
        }
        public CSalesForce(String proxyAddress, Int32 proxyPort) 
        {
            init(proxyAddress, proxyPort);
        }

        /// <summary>
        /// Both constructors use this. A null or empty address leaves the client's default proxy
        /// settings untouched, and the port is only used when an address is given.
        /// </summary>
        private void init(String proxyAddress, Int32 proxyPort)
        {
            _ws = new SforceService();

            if (!String.IsNullOrEmpty(proxyAddress))
            {
                CLogger.Info("ZaldeVex -> using proxy : " + proxyAddress + ":" + proxyPort);

                _ws.Proxy = new WebProxy(proxyAddress, proxyPort) { UseDefaultCredentials = true };

                // Sends the current process user's default credentials to the proxy and along with proxied calls.
                _ws.UseDefaultCredentials = true;
            }

            _serverURL = String.Empty;
        }
        public void ChangeServerURL(String url)
        {
            this._serverURL = url;
            CLogger.Info("ZaldeVex -> url changed");
        }
        public void Connection(String user, String password)
        {
            this.Connection(user, password, String.Empty);
        }
        public void Connection(String user, String password, String token)
        {
            // An override set through ChangeServerURL replaces the login endpoint; otherwise the
            // client's default URL is used.
            if (!String.IsNullOrEmpty(this._serverURL))
                _ws.Url = _serverURL;

            // The security token is appended directly to the password, so the two-argument
            // overload sends the password unchanged.
            LoginResult loginResult = _ws.login(user, password + token);

            // Later calls go to the server URL returned by login and carry its session id.
            _ws.Url = loginResult.serverUrl;
            _ws.SessionHeaderValue = new SessionHeader();
            _ws.SessionHeaderValue.sessionId = loginResult.sessionId;
        }
        private static String EscapeQueryValue(String value)
        {
            if (String.IsNullOrEmpty(value))
                return value;

            // Backslashes are doubled first so that the backslashes added for quotes are not
            // doubled again; for example O'Brien becomes O\'Brien.
            return value.Replace("\\", "\\\\").Replace("'", "\\'");
        }
        private DataTable ExecuteQuery(String query, String[] fields)
        {
            // If fields is null query all
            if (fields != null)
            {
                // Intersecting the array with itself yields distinct names, so ["Id","Name","Id"]
                // becomes "Id,Name". Every "*" in the query is replaced.
                var queryFields = String.Join(",", fields.Intersect(fields));
                query = query.Replace("*", queryFields);
            }

            // Execute query and update progress on logger
            CLogger.Info("ZaldeVex -> Executing query : {0}", query);
            QueryResult queryResult = _ws.query(query);

            // Query execution succes
            if (queryResult.records != null)
            {
                // records holds only the first batch, while size is the total match count reported
                // by the server.
                int iteration = queryResult.records.Length;
                int total = queryResult.size;
                CLogger.Info("ZaldeVex -> Query executed succesfully - loaded : " + iteration + "/" + total);

                List<sObject> records = new List<sObject>();

                records.AddRange(queryResult.records);

                // queryMore is called with the latest locator until the server reports done, and
                // every batch is added to the list.
                while (!queryResult.done)
                {
                    queryResult = _ws.queryMore(queryResult.queryLocator);
                    records.AddRange(queryResult.records);

                    iteration = records.Count;
                    total = queryResult.size;
                    CLogger.Info("ZaldeVex -> Query executed succesfully - loaded" + iteration + "/" + total);
                }

                DataTable result = CUtils.SalesForceObjectsToDataTable(records.ToArray());

                return result;
            }
            else
            {
                // Callers get null here, unlike the empty table CUtils returns when records exist
                // but are zero in number.
                CLogger.Info("ZaldeVex -> Query executed unsuccesfull for " + query );
                return null;
            }
                
        }
        public DataTable GetAllContacts(String[] fields)
        {
            // Build query
            var query = "Select * FROM Contact WHERE IsDeleted = false";
            return this.ExecuteQuery(query, fields);
        }
        public DataTable GetPrivateContacts(String[] fields, String mail)
        {
            // Build query
            var query = "Select * FROM Contact WHERE IsDeleted = false AND Owner.Email = '" + EscapeQueryValue(mail) + "'";
            return this.ExecuteQuery(query, fields);
        }
        public DataTable GetCalendars(String[] fields)
        {
            // Build query
            var query = "Select * FROM Event WHERE IsDeleted = false";
            return this.ExecuteQuery(query, fields);
        }
        public DataTable GetCalendars(String[] fields, String mail)
        {
            var query = "Select * FROM Event WHERE IsDeleted = false AND Owner.Email = '" + EscapeQueryValue(mail) + "'";
            return this.ExecuteQuery(query, fields);
        }

     }
}
