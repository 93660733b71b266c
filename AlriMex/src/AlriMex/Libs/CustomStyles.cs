/*
 * Discovers visual styles in plugin assemblies and applies one of them to the running WPF
 * application. Init runs Load only while no list exists, and Styles stays null until then. Load
 * scans the working directory for Style*.dll files and builds a CustomStyle for each
 * ResourceDictionary type it can create. Each style also gets the phone-system types, usage types
 * and information block found in the same assembly, or the built-in ones. ActivateStyle then
 * replaces the application resources with the chosen style and records it in StyleActivated.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using TWS_Interfaces;


namespace AlriMex.Libs
{
    public class CustomStyles : ObservableCollection<CustomStyle>
    {
        private static CustomStyles _styles;
        private static CustomStyle _styleActivated;

        public static CustomStyle StyleActivated
        {
            get { return _styleActivated; }
        }
        public static CustomStyles Styles
        {
            get { return _styles; }
        }

        public static void Init()
        {
            if (_styles == null) Load();
        }

        public static void Load()
        {
            CustomStyles styles = new CustomStyles();
            string[] files = Directory.GetFiles(".", "Style*.dll");

            foreach (string file in files)
            {
                // An exception from LoadFrom or GetTypes is not caught here, so it leaves Load and
                // _styles keeps its previous value.
                Assembly assembly = Assembly.LoadFrom(file);
                Type[] types = assembly.GetTypes();
                // These are per assembly: every style from one file receives the same enum names
                // and the same Informations instance.
                List<CustomStyle> ilistofCustomStyles = new List<CustomStyle>();
                string[] pbxTypes = null;
                string[] utilisationTypes = null;
                Informations infos = null;
                foreach (var itype in types)
                {
                    // Only types whose direct base is ResourceDictionary count; one deriving
                    // through an intermediate class is skipped.
                    if (itype.BaseType == typeof(ResourceDictionary))
                    {
                        try
                        {
                            ResourceDictionary styleDictionary = (ResourceDictionary)Activator.CreateInstance(itype);
                            // A dictionary not implementing IStyles makes this cast throw; the
                            // catch logs the message and the type adds no style.
                            string name = ((IStyles)styleDictionary).Name;

                            ilistofCustomStyles.Add(new CustomStyle(name, itype.Namespace, styleDictionary, assembly));
                        }
                        catch (Exception ex) { Prironor.Trace.ClTrace.WriteLine(ex.Message); }
                    }

                    if (itype.BaseType == typeof(Enum))
                    {
                        if (itype.Name == "EPbxType")
                            pbxTypes = Enum.GetNames(itype);
                        if (itype.Name == "EUtilisationType")
                            utilisationTypes = Enum.GetNames(itype);
                    }

                    if (itype.BaseType == typeof(object))
                    {
                        if (itype.Name == "Informations")
                        {
                            // The plugin's Informations is a different type from this one, so its
                            // public string members are copied by name into a local instance.
                            infos = CopyObject<Informations, Object>(Activator.CreateInstance(itype));
                        }
                    }
                }
                // Defaults are filled only when the assembly lacks the matching type; an assembly
                // with no style dictionary adds nothing even if it defines the enums.
                foreach (var style in ilistofCustomStyles)
                {
                    if (pbxTypes == null)
                        pbxTypes = Enum.GetNames(typeof(TWS_Constants.EPbxType));
                    if (utilisationTypes == null)
                        utilisationTypes = Enum.GetNames(typeof(TWS_Constants.EUtilisationType));
                    if (infos == null)
                        infos = new Informations();
                    CPbxType[] ilistPbxType = CPbxTypes.Instance.getPbxType(pbxTypes);
                    CUtilisationType[] ilistUtilisationTypes = CUtilisationTypes.Instance.getUtilisationType(utilisationTypes);

                    style.PbxType = ilistPbxType;
                    style.UtilisationType = ilistUtilisationTypes;
                    style.Informations = infos;
                    styles.Add(style);
                }
            }
            // The field is replaced only after every file is read, so readers see the old list or
            // the complete new one.
            _styles = styles;
        }

        /// <summary>
        /// Creates a U with its parameterless constructor, then for each public property and each
        /// public field of obj writes the value into the U member of the same name; values are cast
        /// to string, so a non-string member throws, and names with no counterpart are skipped.
        /// </summary>
        private static U CopyObject<U, T>(T obj)
        where T : class
        {
            U retObj = (U)Activator.CreateInstance(typeof(U));

            PropertyInfo[] ipiInfos = obj.GetType().GetProperties();
            foreach (PropertyInfo ipiInfo in ipiInfos)
            {
                string value = (string)ipiInfo.GetValue(obj, null);
                PropertyInfo[] ipiretObjInfos = retObj.GetType().GetProperties();
                PropertyInfo piFound = ipiretObjInfos.SingleOrDefault(u => u.Name == ipiInfo.Name);
                if (piFound != null)
                {
                    piFound.SetValue(retObj, value, null);
                }
            }

            FieldInfo[] ipiInfo2 = obj.GetType().GetFields();
            foreach (FieldInfo ipiInfo2Item in ipiInfo2)
            {
                string value = (string)ipiInfo2Item.GetValue(obj);
                FieldInfo[] ipiretObjInfos = retObj.GetType().GetFields();
                FieldInfo piFound = ipiretObjInfos.SingleOrDefault(u => u.Name == ipiInfo2Item.Name);
                if (piFound != null)
                {
                    piFound.SetValue(retObj, value);
                }
            }

            return retObj;
        }

        public static void ActivateStyle(CustomStyle style)
        {
            // Clearing first drops the previous style and the earlier Images entry, so the Add
            // below does not hit a duplicate key when switching styles.
            Application.Current.Resources.Clear();
            Application.Current.Resources.MergedDictionaries.Clear();
            Application.Current.Resources.MergedDictionaries.Add(style.ResourceDictionary);
            ResourceImages resources = new ResourceImages()
            {
                CallBtn = "pack://application:,,,/" + style.AssemblyName + ";component/Resources/call.png",
                HangUpBtn = "pack://application:,,,/" + style.AssemblyName + ";component/Resources/hangUp.png",
                SplashScreen = "pack://application:,,,/" + style.AssemblyName + ";component/Resources/SplashScreen.png",
                Logo = "pack://application:,,,/" + style.AssemblyName + ";component/Resources/tws.png",
                Tray = "pack://application:,,,/" + style.AssemblyName + ";component/Resources/tray.ico",
                SearchBtn = "pack://application:,,,/" + style.AssemblyName + ";component/Resources/search.png",
                PhoneAssistant = "pack://application:,,,/" + style.AssemblyName + ";component/Resources/AssistantPhone3D.png",
                PhoneCompany = "pack://application:,,,/" + style.AssemblyName + ";component/Resources/CompanyPhone3D.png",
                PhoneGsm = "pack://application:,,,/" + style.AssemblyName + ";component/Resources/GsmPhone3D.png",
                PhoneHome = "pack://application:,,,/" + style.AssemblyName + ";component/Resources/HomePhone3D.png",
                PhoneStandard = "pack://application:,,,/" + style.AssemblyName + ";component/Resources/StandardPhone3D.png",
                Mail = "pack://application:,,,/" + style.AssemblyName + ";component/Resources/mail.png"
            };
            Application.Current.Resources.Add("Images", resources);

             _styleActivated = style;
        }

    }
}
