/*
 * Reads contacts from a SQL Server table. Connect opens a connection built from the directory
 * settings, and it must run before GetContacts. GetContacts runs either a generated SELECT or the
 * configured filter query, and yields one contact per row. It shares the open data reader with
 * getFieldRawValue, which the base class calls through getCurrentContact to read each mapped
 * column from the current row. Disconnect closes the reader and then the connection, and Template
 * supplies a default directory entry for this server type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TWS_Database;
using System.Data.SqlClient;
using TWS_Logger;
using SelleNia;
using TWS_Constants;

namespace EvlaNex
{
    public class CContactsReaderSqlServer : CContactsReaderBase, IContactsReader
    {
        #region members
        /// <summary>
        /// Opened by Connect and closed by Disconnect; GetContacts creates its command from it.
        /// </summary>
        SqlConnection _Connection;
        SqlCommand _SQLCommand;
        /// <summary>
        /// Kept as a field so that getFieldRawValue reads the row GetContacts has just advanced to.
        /// </summary>
        SqlDataReader _SQLDataReader;
        #endregion

        #region constructor/destructor    
        #endregion

        #region public function
        /// <summary>
        /// Initialisation for the sqlserver connection
        /// </summary>
        public void Connect()
        {            
            // The stored password goes through CHelps.Uncrypt with a null key before it is used.
            string password = CHelps.Uncrypt(_directory.Password, null);
            string s = null;
            // With no explicit connection string, one is built from the parts, for example
            // "Server=h;Database=d;User Id=u;Password=p;". Otherwise every "##" in the configured
            // string is replaced by the password.
            if(string.IsNullOrEmpty(_directory.ConnectionString))
                s = string.Format("Server={0};Database={1};User Id={2};Password={3};", _directory.Host, _directory.Database, _directory.Username, password);
            else
                s = _directory.ConnectionString.Replace("##", password);
            _Connection = new SqlConnection(s);
            // Open failures are not caught here and reach the caller.
            _Connection.Open();
        }
        /// <summary>
        /// Ouverture de la base de données
        /// </summary>
        public void OpenDatabase()
        {

        }
        /// <summary>
        /// Renvoi la liste des contacts pour le conenecteur sqlserver
        /// </summary>
        /// <returns></returns>
        public IEnumerable<CContact> GetContacts()
        {
            // Because this is an iterator, no query runs until the caller starts enumerating.
            string stringsql = null;
            // Without a filter, fields A and B on table T give "SELECT A,B ,GUID FROM T".
            if(string.IsNullOrEmpty(_directory.Filter))
                stringsql = string.Format("SELECT {0} ,GUID FROM {1}", string.Join(",", GetFields()), _directory.Table);
            else
            {
                // A filter replaces the whole query text, so it must name the table itself.
                stringsql = _directory.Filter;
            }
            // Lets a filter write "{0}" where the comma-joined mapped field list should go.
            stringsql = stringsql.Replace("{0}", string.Join(",", GetFields()));
            CLogger.InfoLog(filename, stringsql);
            _SQLCommand = _Connection.CreateCommand();
            _SQLCommand.CommandText = stringsql;
            // Timeout is in seconds.
            _SQLCommand.CommandTimeout = 120;
            _SQLDataReader = _SQLCommand.ExecuteReader();
            
            while (_SQLDataReader != null && _SQLDataReader.Read())
            {                
                // Each contact is fully built from the current row before the next Read moves the
                // reader.
                yield return getCurrentContact(null);
            }           
        }
        /// <summary>
        /// Renvoi la donnée sous format string du contact pour le connecteur sqlserver.
        /// contenue dans le champ fieldName
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="fieldMap"></param>
        /// <param name="currentContact"></param>
        /// <returns></returns>
        protected override string getFieldRawValue(string fieldName, string fieldMap, CContact currentContact)
        {
            // Gives null for an empty field name or a SQL NULL, and otherwise the column value as
            // text.
            string result = null; // si null etat mappping
            if (!string.IsNullOrEmpty(fieldName))
            {
                if (_SQLDataReader[fieldName] != null)
                {
                    // SQL NULL arrives as DBNull.Value; the SqlDataReader indexer throws if the
                    // column is absent from the result set.
                    if (_SQLDataReader[fieldName] != DBNull.Value)
                        result = _SQLDataReader[fieldName].ToString();
                }
            }
            return result;
        }

        /// <summary>
        /// 
        /// </summary>
        public void Disconnect()
        {
            // The reader is null if GetContacts never ran; Connect must have run for the
            // connection close.
            if (_SQLDataReader != null)
                _SQLDataReader.Close();
            _Connection.Close();
        }

        /// <summary>
        /// 
        /// </summary>
        public CDirectory Template
        {
            get
            {
                // Each call returns a new directory whose text fields prompt the user to fill them
                // in.
                CDirectory dir = new CDirectory();
                dir.Name = "Sqlserver";
                dir.ServerType = EDirectoryServerType.eSqlServer;
                dir.Host = StringResources.wLjXTP3gch(18006);
                dir.Username = "Enter Username here";
                dir.Database = "Enter database name";
                dir.Table = "Enter table name";
                return dir;
            }
        }
        #endregion
    }
}
