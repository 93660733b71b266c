/*
 * Stores settings, a dialing plan and a contact list as one XML file under the configured database
 * directory. Save serializes the whole object with XmlSerializer into an in-memory XDocument and
 * then writes it to disk, while the static Load reads that file back into a new instance. Both
 * hold the same static lock, so within one process a save and a load never overlap.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

using ZenvoTec.Datas;
using ZenvoTec.Config;

namespace StorageEngineXml
{
    public class CDatabase
    {
        private static string filename = "tws.db";

        private static object _locker = new object();

        private CSettings _settings;

        public CSettings Settings
        {
            get { return _settings; }
            set { _settings = value; }
        }

        private CDialingPlan _dialingPlan;

        public CDialingPlan DialingPlan
        {
            get { return _dialingPlan; }
            set { _dialingPlan = value; }
        }

        private List<CContact> _contacts;

        public List<CContact> Contacts
        {
            get { return _contacts; }
            set { _contacts = value; }
        }

        public void Save()
        {
            lock(_locker)
            {
                XDocument savDoc = new XDocument();
                // XmlSerializer writes public read/write properties, so Settings, DialingPlan and
                // Contacts are what end up in the file.
                XmlSerializer serializer = new XmlSerializer(typeof(CDatabase));
                using (var writer = savDoc.CreateWriter())
                {
                    serializer.Serialize(writer, this);
                    // Closing the writer flushes its content into savDoc, so the document is
                    // complete before it is saved.
                    writer.Close();
                    var path = Path.Combine(CConfig.Instance.PathDataBase, filename);
                    savDoc.Save(path);
                }
            }
        }

        public static CDatabase Load()
        {
            lock(_locker)
            {
                var path = Path.Combine(CConfig.Instance.PathDataBase, filename);
                if( File.Exists(path) )
                {
                    // Prohibiting DTDs and using no resolver keeps the reader from fetching
                    // external entities or definitions.
                    var readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                    using (var fileReader = XmlReader.Create(path, readerSettings))
                    {
                        XDocument savDoc = XDocument.Load(fileReader);
                        XmlSerializer serializer = new XmlSerializer(typeof(CDatabase));
                        return (CDatabase) serializer.Deserialize(savDoc.CreateReader());
                    }
                }
                // Callers get null, not an empty database, when the file does not exist yet.
                return null;
            }
        }
    }
}
