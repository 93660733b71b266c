/*
 * Bundles a named WPF resource dictionary with the assembly it comes from, plus optional lists of
 * switch types and utilisation types and an Informations object. The constructor sets only the
 * name, assembly name, dictionary and assembly, so PbxType, UtilisationType and Informations stay
 * null until assigned through their properties. No member reads or loads anything itself, so the
 * object only holds what its caller puts in.
 */
using System.Windows;
using System.Reflection;

namespace AlriMex.Libs
{
    public class CustomStyle
    {
        //---------------
        // MEMBERS
        //---------------
        private ResourceDictionary m_ResourceDictionary;
        private string m_Name;
        private string m_AssemblyName;
        private Assembly m_Asm;
        private CPbxType[] m_PbxType;
        private CUtilisationType[] m_UtilisationType;
        private Informations m_informations;

        //---------------
        // PROPRIETY
        //---------------

        public Assembly Asm
        {
            get { return m_Asm; }
            set { m_Asm = value; }
        }

        public ResourceDictionary ResourceDictionary
        {
            get { return m_ResourceDictionary; }
            set { m_ResourceDictionary = value; }
        }

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public string AssemblyName
        {
            get { return m_AssemblyName; }
            set { m_AssemblyName = value; }
        }

        /// <summary>
        /// Holds an array of the kind CPbxTypes.getPbxType returns, and it is null if never set.
        /// </summary>
        public CPbxType[] PbxType
        {
            get { return m_PbxType; }
            set { m_PbxType = value; }
        }

        public CUtilisationType[] UtilisationType
        {
            get { return m_UtilisationType; }
            set { m_UtilisationType = value; }
        }

        public Informations Informations
        {
            get { return m_informations; }
            set { m_informations= value; }
        }
        //---------------
        // CONSTRUCTOR
        //---------------

        public CustomStyle(string name, string assemblyName, ResourceDictionary dic, Assembly assembly)
        {
            // Assigned through the setters, which store the values unchanged.
            Name = name;
            ResourceDictionary = dic;
            AssemblyName = assemblyName;
            Asm = assembly;
        }
    }
}
