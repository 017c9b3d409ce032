// The program's own settings class, written by hand in the form the Visual Studio settings
// designer generates. Values come from the applicationSettings section of app.config.
namespace LorneLix.pelriTro.Properties
{
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
	{
		private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

		public static Settings Default
		{
			get
			{
				return defaultInstance;
			}
		}

		[global::System.Configuration.ApplicationScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool CompressLogFiles
		{
			get
			{
				return ((bool)(this["CompressLogFiles"]));
			}
		}
	}
}
