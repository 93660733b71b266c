/*
 * Keeps settings, a dialing plan and a contact list in one static CDatabase object that is loaded
 * on first use and written back with CDatabase.Save after each change. Writes through Save and
 * SaveCollection share one lock, while reads go straight to the in-memory copy. Contacts are keyed
 * by ExternalKey on write and can be removed in bulk by directory.
 */
using System.Collections.Generic;
using System.Linq;
using ZenvoTec;
using ZenvoTec.Datas;

namespace StorageEngineXml
{


    public class CStorageEngineXml : IStorageEngine
    {


        private static CStorageEngineXml _instance;
        /// <summary>
        /// Created on first access; later reads return the same object.
        /// </summary>
        public static CStorageEngineXml Instance
        {
            get { return _instance ?? (_instance = new CStorageEngineXml()); }
        }

        private static CDatabase _myDatabase;

        public static CDatabase MyDatabase
        {
            // On the first read the database is loaded, and if loading yields null an empty
            // CDatabase is created and kept, so this getter never returns null.
            get
            {
                if (_myDatabase == null)
                    _myDatabase = CDatabase.Load();
                return _myDatabase ?? (_myDatabase = new CDatabase());

            }
            set { _myDatabase = value; }
        }





        /// <summary>
        /// Shared by Save and SaveCollection so that only one of them updates and saves the
        /// database at a time.
        /// </summary>
        private static object _locker = new object();
        public void Save<T>(T data) where T : class
        {
            lock (_locker)
            {

                // Only CSettings and CDialingPlan are stored, and data of any other type leaves
                // the database untouched and unsaved.
                if (data is CSettings)
                {

                    MyDatabase.Settings = data as CSettings;
                    MyDatabase.Save();
                }

                if (data is CDialingPlan)
                {

                    MyDatabase.DialingPlan = data as CDialingPlan;
                    MyDatabase.Save();
                }
            }
        }

        public void SaveCollection<T>(ICollection<T> collection) where T : class
        {
            lock (_locker)
            {

                // Items that are not CContact are skipped.
                foreach (var data in collection)
                {
                    if (data is CContact)
                    {
                        if (MyDatabase.Contacts == null)
                            MyDatabase.Contacts = new List<CContact>();

                        // An incoming contact replaces every stored contact with the same
                        // ExternalKey, so if the collection holds two contacts with key K, only
                        // the later one remains.
                        var sameKey = MyDatabase.Contacts.Where(u => u.ExternalKey == (data as CContact).ExternalKey).ToArray();
                        if (sameKey != null)
                        {
                            foreach (var contact in sameKey)
                            {
                                MyDatabase.Contacts.Remove(contact);
                            }
                        }

                        MyDatabase.Contacts.Add(data as CContact);
                    }

                }

                // Runs once per call, after all items, even for an empty collection.
                MyDatabase.Save();



            }
        }


        public T Load<T>() where T : class
        {

            throw new System.NotImplementedException();
        }

        public ICollection<T> LoadCollection<T>() where T : class
        {
            throw new System.NotImplementedException();
        }

     

        public CSettings GetSettings()
        {

            return MyDatabase.Settings;
        }
        public CDialingPlan GetDialingPlan()
        {
            // The dialing plan is read back from the file on every call and, when the file can be
            // read, replaces the one held in memory.
            MyDatabase.DialingPlan = (CDatabase.Load() ?? MyDatabase).DialingPlan;
            
            return MyDatabase.DialingPlan;
        }

        public CContact[] GetContacts()
        {
            // Returns a new array, so changes to it do not alter the stored list.
            return MyDatabase.Contacts == null ? new CContact[0] : MyDatabase.Contacts.ToArray();
        }

        public void DeleteContactsByDirectory(string[] guids)
        {
                        if (MyDatabase.Contacts == null)
                            return;
                        // Matches contacts whose DirectoryGuid is one of the given values.
                        var inDirectories = MyDatabase.Contacts.Where(u => guids.Contains(u.DirectoryGuid)).ToArray();
                        if (inDirectories != null && inDirectories.Length > 0)
                        {
                            foreach (var contact in inDirectories)
                            {
                                MyDatabase.Contacts.Remove(contact);
                            }

                            // The file is written only when at least one contact was removed.
                            MyDatabase.Save();
                        }


        }


    }
}
