/*
 * Loads an assembly by file path and drives the contacts reader it exports. The class derives from
 * MarshalByRefObject, so callers in another application domain hold a proxy and each call runs
 * where the assembly was loaded. LoadAssembly must run first, because every other call reads
 * m_assembly. The reader is created on first use and reused by ConfigureDirectory, ConnectPublic2
 * and ConnectPrivate2.
 */
using System;
using System.Linq;
using System.Reflection;
using TWS_Database;
using TWS_Interfaces;

namespace ContactsReaderProxy
{
    internal class AssemblyContactsProxy : MarshalByRefObject
    {
        #region Variablen
        private Assembly m_assembly;
        private IContactsReaderGeneric m_reader;
        #endregion

        #region public override object InitializeLifetimeService()
        /// <summary>
        /// Returning null gives the remoting lease no expiry, so the proxy stays usable for as long
        /// as callers hold it.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
        #endregion

        #region public void LoadAssembly(string strAssemblyFile)
        public void LoadAssembly(string strAssemblyFile)
        {
            // Loads by the assembly identity read from the file, not by path.
            m_assembly = Assembly.Load(AssemblyName.GetAssemblyName(strAssemblyFile));
        }
        #endregion

        #region public object InvokeStaticMethod(string strTypeName, string strMethodName, params object[] parameters)
        public object InvokeStaticMethod(string strTypeName, string strMethodName, params object[] parameters)
        {
            Type type = m_assembly.GetType(strTypeName);
            MethodInfo method = type.GetMethod(strMethodName, BindingFlags.Static | BindingFlags.Public);
            // A null target is how a static method is invoked; an unknown type or method name
            // leaves type or method null, and the call then throws.
            return method.Invoke(null, parameters);
        }
        #endregion

        #region private IContactsReaderGeneric GetReader()
        private IContactsReaderGeneric GetReader()
        {
            if (m_reader == null)
            {
                Type[] exportedTypes = m_assembly.GetExportedTypes();
                // First throws if no exported type implements IContactsReaderGeneric;
                // CreateInstance needs a public parameterless constructor.
                Type readerType = exportedTypes.First(x => typeof(IContactsReaderGeneric).IsAssignableFrom(x));
                m_reader = (IContactsReaderGeneric)Activator.CreateInstance(readerType);
            }
            return m_reader;
        }
        #endregion

        #region public void ConfigureDirectory(CDirectory directory)
        public void ConfigureDirectory(CDirectory directory)
        {
            GetReader().SetDirectory(directory);
        }
        #endregion

        #region public string ConnectPublic2()
        public string ConnectPublic2()
        {
            return GetReader().ConnectPublic();
        }
        #endregion

        #region public string ConnectPrivate2(string strArg1, string strArg2, string strArg3)
        public string ConnectPrivate2(string strArg1, string strArg2, string strArg3)
        {
            return GetReader().ConnectPrivate(strArg1, strArg2, strArg3);
        }
        #endregion
    }
}
