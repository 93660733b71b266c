using System;
using System.Reflection;

namespace DelegateBinding
{
    internal class DelegateBinder
    {
        internal delegate void ObjectCallback(object o);
        internal static Module manifestModule;
        static DelegateBinder()
        {
            manifestModule = typeof(DelegateBinder).Assembly.ManifestModule;
        }
        internal static void BindDelegates(int typemdt)
        {
            Type type;
            // 0x02000000 is the TypeDef table prefix, so typemdt is a row number, not a full
            // token.
            type = manifestModule.ResolveType(0x02000000 + typemdt);
            MethodInfo attachEvent;
            foreach (FieldInfo fi in type.GetFields())
            {
                attachEvent = (MethodInfo)manifestModule.ResolveMethod(fi.MetadataToken + 0x06000000);
                // Fields are set with a null target, so they must be static fields.
                fi.SetValue(null, Delegate.CreateDelegate(type, attachEvent));
            }
        }
    }
}
