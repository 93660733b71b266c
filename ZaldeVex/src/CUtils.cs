/*
 * Converts objects to XML strings and flattens arrays of Salesforce records into a DataTable. Each
 * record's XML elements are walked recursively, a column is created the first time a name appears,
 * and nested elements produce dotted column names. Failures are logged and become a null result
 * instead of an exception.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using TWS_Logger;
using System.Data; 
using System.Xml;

namespace ZaldeVex
{
    public class CUtils
    {
        /// <summary>
        /// Serializes using the static type T, not the runtime type, and returns null if
        /// serialization throws.
        /// </summary>
        public static String ObjectToXml<T>(T obj)
        {
            try
            {
                var serilizer = new XmlSerializer(typeof(T));

                StringBuilder sb = new StringBuilder();
                TextWriter w = new StringWriter(sb);
                serilizer.Serialize(w, obj);

                return sb.ToString();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        public static DataTable SalesForceObjectsToDataTable(sObject[] records)
        {
            try
            {
                // Create empty data table
                DataTable result = new DataTable();

                // if records is empty return empty table
                if (records == null || records.Length == 0)
                    return result;

                // Create rows, serializing salesforce data
                foreach (var item in records)
                {
                    // Add new row for each item
                    DataRow row = result.NewRow();

                    // Any holds the record's fields as raw XML elements, and each one fills the
                    // same row, adding columns as needed so that records with different fields
                    // share one table. A column first seen in a later record stays empty in the
                    // earlier rows.
                    foreach (XmlElement element in item.Any)
                        GetElement(ref result, ref row, element, null);

                    result.Rows.Add(row);
                }

                return result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        /// <summary>
        /// Leaf elements, those without attributes, become a column named by their path; for
        /// example, a child Email under an attributed Owner element gives "Owner.Email". Attributed
        /// elements are descended into with their path as the prefix. An exception is logged and
        /// swallowed, so one bad element does not stop the rest.
        /// </summary>
        private static void GetElement(ref DataTable result, ref DataRow row, XmlElement element, String name)
        {
            try
            {
                // Set name of column as prop and element
                String cname = String.IsNullOrEmpty(name) ? element.LocalName : name + "." + element.LocalName;

                // Check if the element has attributes (nested object) or a plain value
                if (!element.HasAttributes)
                {
                    // Add to the row 
                    if (!result.Columns.Contains(cname)) result.Columns.Add(cname);

                    // If a column name repeats within one record, the later value overwrites the
                    // earlier one.
                    row[cname] = element.InnerText;
                }
                else
                    foreach (XmlElement e in element)
                        GetElement(ref result, ref row, e, cname);


            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

        }
    }
}
