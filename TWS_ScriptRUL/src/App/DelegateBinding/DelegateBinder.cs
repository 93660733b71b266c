/*
 * Fills the public fields of a delegate type chosen by a metadata row number, binding each field
 * to a method resolved from the assembly's manifest module. The static constructor caches that
 * module before any binding runs.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;


#nullable disable
namespace App.DelegateBinding
{
  internal class DelegateBinder
  {
    internal static Module ManifestModule;

    [MethodImpl(MethodImplOptions.NoInlining)]
    static DelegateBinder()
    {
      App.Messaging.StartupNotice.ShowMessageOnce();
      DelegateBinder.ManifestModule = typeof (DelegateBinder).Assembly.ManifestModule;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void BindDelegates(int typemdt)
    {
      // Adding 0x02000000 makes a TypeDef token, so typemdt 5 resolves 0x02000005, which is also
      // the delegate type each field gets.
      Type c = DelegateBinder.ManifestModule.ResolveType(33554432 + typemdt);
      foreach (FieldInfo field in c.GetFields())
      {
        // Field token 0x04000007 plus 0x06000000 gives 0x0A000007, the member reference in the
        // same row.
        MethodInfo method = (MethodInfo) DelegateBinder.ManifestModule.ResolveMethod(field.MetadataToken + 100663296);
        field.SetValue((object) null, (object) (MulticastDelegate) Delegate.CreateDelegate(c, method));
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public DelegateBinder() => App.Messaging.StartupNotice.ShowMessageOnce();

    internal delegate void ObjectHandler(object o);
  }
}
