using PwfAjlSMHBo2kxAh2D;
using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;
using System.Runtime.CompilerServices;


#nullable disable
namespace TWS_ScriptRUL.Properties
{
  [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
  internal sealed class Settings : ApplicationSettingsBase
  {
    private static Settings defaultInstance;

    [MethodImpl(MethodImplOptions.NoInlining)]
    static Settings()
    {
      App.Messaging.StartupNotice.ShowMessageOnce();
      Settings.defaultInstance = (Settings) SettingsBase.Synchronized((SettingsBase) new Settings());
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Settings() => App.Messaging.StartupNotice.ShowMessageOnce();

    public static Settings Default
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => Settings.defaultInstance;
    }

    [ApplicationScopedSetting]
    [SpecialSetting(SpecialSetting.WebServiceUrl)]
    [DefaultSettingValue("http://localhost/tws3/TWS_MediaServerWebSvc/TWS_MediaServerWebSvc.asmx")]
    [DebuggerNonUserCode]
    public string TWS_ScriptRUL_MediaWebSvc_MediaWebSvc
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => (string) this[LookupTable.r2yLwAAIYP(10214)];
    }

    [DebuggerNonUserCode]
    [ApplicationScopedSetting]
    [SpecialSetting(SpecialSetting.WebServiceUrl)]
    [DefaultSettingValue("http://localhost/tws3/TWS_Toolkit/TWS_Toolkit.asmx")]
    public string TWS_ScriptRUL_CToolkit_CToolkit
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => (string) this[LookupTable.r2yLwAAIYP(10292)];
    }
  }
}
