/*
 * Fills the public static fields of a type with delegates, resolving both the type and each target
 * method by metadata token in this assembly's manifest module.
 */
using System;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Net.Security;
using System.Net.Sockets;








namespace DelegateBinding
{
	internal class DelegateFieldBinder
	{
		internal static Module ManifestModule;

		[MethodImpl(MethodImplOptions.NoInlining)]static DelegateFieldBinder()
		{
			ManifestModule = typeof(DelegateFieldBinder).Assembly.ManifestModule;
		}

		internal delegate void ObjectCallback(object o);
		[MethodImpl(MethodImplOptions.NoInlining)]internal static void BindDelegateFields(int typemdt)
		{
			Type baseType = ManifestModule.ResolveType(0x2000000+typemdt);
			FieldInfo[] fi = baseType.GetFields();
			foreach(FieldInfo i in fi)
			{
				// The target method's token is the field's token plus 0x06000000, e.g. field
				// 0x04000005 gives 0x0A000005.
				MethodInfo method = (MethodInfo)ManifestModule.ResolveMethod((int) (i.MetadataToken+0x06000000));
				// The resolved type is also the delegate type, so each field must be static and of
				// that same type.
				i.SetValue(null, System.Delegate.CreateDelegate(baseType, method));
			}
		}
	}
}
