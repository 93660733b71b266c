using System;
using System.Data;
using System.IO;

namespace Prironor.Configuration
{
    /// <summary>
    /// An XML configuration file read as a DataSet: each repeated element is a table, its child
    /// elements are the columns. A missing or unreadable file reads as an empty configuration.
    /// </summary>
    public class CXmlConfigBase
    {
        private readonly DataSet m_DataSet = new DataSet();

        public CXmlConfigBase(string filePath)
        {
            try
            {
                if (File.Exists(filePath))
                {
                    m_DataSet.ReadXml(filePath);
                }
            }
            catch (Exception)
            {
                m_DataSet = new DataSet();
            }
        }

        /// <summary>
        /// Returns the rows of the table, or null when the file holds no such table. The section is
        /// the file's root element, which holds every table.
        /// </summary>
        public DataRow[] XMLReadRows(string section, string table)
        {
            DataTable _table = m_DataSet.Tables[table];
            if (_table == null)
            {
                return null;
            }
            return _table.Select();
        }

        /// <summary>
        /// Returns the value of the column key in the first row of the table, or defaultValue when
        /// the table, its row or the column is missing.
        /// </summary>
        public string XMLReadString(string section, string table, string key, string defaultValue)
        {
            DataRow[] _rows = XMLReadRows(section, table);
            if (_rows == null || _rows.Length == 0 || !_rows[0].Table.Columns.Contains(key) || _rows[0].IsNull(key))
            {
                return defaultValue;
            }
            return _rows[0][key].ToString();
        }
    }
}
