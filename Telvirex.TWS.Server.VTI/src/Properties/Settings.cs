using System.CodeDom.Compiler;
using System.Configuration;
using System.Runtime.CompilerServices;

namespace Telvirex.TWS.Server.Properties
{
	[GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
	internal sealed class Settings : ApplicationSettingsBase
	{
		private static Settings defaultInstance;

		public static Settings Default
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return defaultInstance;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Settings()
		{
			RrkR8V5M9X5jpO8u66.yrmH1aWF9Y131iIpsj.pST9rbPzJboRv();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static Settings()
		{
			RrkR8V5M9X5jpO8u66.yrmH1aWF9Y131iIpsj.pST9rbPzJboRv();
			defaultInstance = (Settings)(object)Synchronized(new Settings());
		}
	}
}
