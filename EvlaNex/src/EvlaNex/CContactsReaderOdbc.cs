using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Odbc;

namespace EvlaNex
{
	public class CToolsLotus
	{
		public static string GetLotusFileNameFormatted(string lotusFilename, string domainMailFileFormat, string mailFileItemToGet)
		{
			string name = lotusFilename;
			// A comma at index 0 is not treated as a comment separator, so only text after a
			// non-empty name is dropped.
			if (name.IndexOf(',') >= 1)
			{
				//Kill comments
				name = name.Split(',')[0].Trim();
			}
			name = name.Replace("[", "");
			name = name.Replace("]", "");

			// Only the exact "[item]" token is replaced; if the format lacks it, the format comes
			// back unchanged. Example: "mail\[MailFile].nsf" with name "jdoe" gives
			// "mail\jdoe.nsf".
			name = domainMailFileFormat.Replace("[" + mailFileItemToGet + "]", name);

			return name;
		}
		/// <summary>
		/// Get the Mail file format from the Parameters
		/// Some server have no specific File Format, use the default one
		/// </summary>
		public static string GetDomainMailFileFormat(string domainGuid, string directoryNameOrCalendarType)
		{
			// The parameter is a ';' list of rows, each either a bare default format or
			// "directory:format".
			string format = SelleNia.CContext.Controllers.Parameters.GetValue("Contacts", "[MailFile]", domainGuid, "");
			string formatToReturn = "[MailFile]";
			string[] formatRows = format.Split(';');
			bool directoryMatched = false;
			//####################################
			// GESTION DES DIFFERENTS FORMAT DE FICHIER
			//####################################
			foreach (string oneRow in formatRows)
			{
				string[] formatDirectory = oneRow.Split(':');
				// A bare row only sets the default; a later "directory:format" match can still
				// override it, unless the loop has already stopped.
				if (formatDirectory.Length == 1 && !string.IsNullOrEmpty(formatDirectory[0]) && formatToReturn == "[MailFile]")
				{
					//Default
					formatToReturn = formatDirectory[0];
				}

				// Directory names match case-insensitively; rows with an empty name before the ':'
				// are ignored.
				if (formatDirectory.Length == 2 && !string.IsNullOrEmpty(formatDirectory[0]) && directoryNameOrCalendarType.ToLower() == formatDirectory[0].ToLower())
				{
					formatToReturn = formatDirectory[1];
					directoryMatched = true;
				}

				// The first matching directory row wins; otherwise the first non-empty default is
				// kept, so row order in the parameter decides precedence.
				if (directoryMatched)
				{
					break;
				}
			}
			return formatToReturn;
		}

		/// <summary>
		/// Return the item to get from a format like 'path\[item]'
		/// If the security is true and the item isn't found, get the path
		/// </summary>
		/// <param name="format">a format like 'path\[item]'</param>
		/// <param name="security">set to true to return the path if the item isn't found</param>
		/// <returns></returns>
		public static string GetMailFileItemFromFormat(string format, bool security = false)
		{
			string name = format;
			// The ']' must sit past index 1, so "[]" or a leading "]" is not taken as an item.
			if (format.IndexOf('[') >= 0 && format.IndexOf(']') > 1)
			{
				name = name.Substring(format.IndexOf('[')+1, format.IndexOf(']') - format.IndexOf('[') - 1);
			}
			else if(!security)
			{//No name in the format option: name=mail24 ; Format= path\%N.nsf -> 'name' is not enough... use the default one
				// Falls back to the item of "[MailFile]", which is "MailFile"; passing true stops
				// further recursion.
				return GetMailFileItemFromFormat("[MailFile]", true);
			}
			return name;
		}
	}
	/// <summary>
	/// Use odbc to read the contacts to the database
	/// </summary>
	public class CContactsReaderOdbc : CContactsReaderBase, IContactsReader
	{
		private OdbcConnection _odbcDbConnection;
		private OdbcCommand cm;
		private OdbcDataReader dr;

		/// <summary>
		/// Connect to the database
		/// </summary>
		public void Connect()
		{
			//Get the crypted password
			string password = SelleNia.CHelps.Uncrypt(_directory.Password);

			string strConn = null;
			// An explicit connection string takes precedence; otherwise one is built from the
			// database name and optional credentials.
			if (string.IsNullOrEmpty(_directory.ConnectionString))
			{
				strConn = string.Format("Data Source={0}", _directory.Database);
				if (!string.IsNullOrWhiteSpace(_directory.Username))
				{
					strConn += ";Uid=" + _directory.Username;
				}
				if (!string.IsNullOrWhiteSpace(password))
				{
					strConn += ";PWD=" + password;
				}
			}
			else
			{
				// The decrypted password is only inserted where the "{#Password#}" placeholder
				// appears.
				strConn = _directory.ConnectionString.Replace("{#Password#}", password);
			}

			_odbcDbConnection = new OdbcConnection(strConn);
			_odbcDbConnection.Open();
		}

		public void OpenDatabase()
		{
			//Database are already open
			return;
		}

		/// <summary>
		/// Get all contacts from the database
		/// </summary>
		/// <returns></returns>
		public IEnumerable<TWS_Database.CContact> GetContacts()
		{
			string strFilter = null;
			if (string.IsNullOrEmpty(_directory.Filter))
			{
				strFilter = string.Format("SELECT * FROM [{0}]", _directory.Table);
			}
			else
			{
				strFilter = _directory.Filter;
			}
			//Replace {#Fields#} with fields
			strFilter = strFilter.Replace("{#Fields#}", string.Join(", ", GetFields()));

			cm = _odbcDbConnection.CreateCommand();
			cm.CommandText = strFilter;
			// The reader stays open in the field after enumeration; Disconnect closes it.
			dr = cm.ExecuteReader();

			while (dr != null && dr.Read())
			{
				// Lazy: the query runs only when enumeration starts, and each contact is read from
				// the current row.
				yield return getCurrentContact();
			}
		}

		protected override string getFieldRawValue(string fieldName, string fieldMap, TWS_Database.CContact currentContact)
		{
			string value = null;
			// Empty field names and database nulls both give null.
			if (!string.IsNullOrEmpty(fieldName) && dr[fieldName] != null && dr[fieldName] != DBNull.Value)
			{
				value = dr[fieldName].ToString();
				if (value != null) value = value.Trim();
			}
			return value;
		}

		public void Disconnect()
		{
			if (dr != null) dr.Close();
			_odbcDbConnection.Close();
		}

		/// <summary>
		/// Get the template that could be used to create a directory
		/// </summary>
		public TWS_Database.CDirectory Template
		{
			get
			{
				TWS_Database.CDirectory item = new TWS_Database.CDirectory();
				item.Name = "MySql";
				item.ServerType = TWS_Constants.EDirectoryServerType.Sql;
				item.Host = "127.0.0.1";
				item.Username = "";
				item.Database = "DataSource={0}:{1};Database={2};Uid={3};pwd={4}";
				item.Table = "ACCOUNTS";
				return item;
			}
		}
	}
}
