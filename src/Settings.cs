/*
 * Reads and writes the plugin's options in an ini file named after the assembly and kept beside
 * it, under the Growl section. Each get or set goes straight to the file. Missing keys fall back
 * to defaults: true for the notification flags, empty for Host and 23053 for Port. The password is
 * protected before writing and unprotected on reading.
 */
using System;
using System.IO;
using System.Reflection;
using IniHandler;
using Maintenance.DataSecurity;
using Maintenance;

namespace Plugin.Growl
{
	class Settings
	{
		IniReader inifile;

		public Settings()
		{
			string ProgName = Assembly.GetExecutingAssembly().GetName().Name;
			// An assembly named Plugin.Growl, for example, uses Plugin.Growl.ini in its own
			// folder.
			inifile = new IniReader(Path.Combine(AssemblyDirectory, ProgName + ".ini"));
		}

		public static string AssemblyDirectory
		{
			get
			{
				// CodeBase is a file URI; unescaping turns sequences such as %20 back into spaces
				// before the directory is taken.
				UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
				return Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path));
			}
		}

		public bool ActivatedNotify
		{
			get { return inifile.ReadBoolean("Growl", "ActivatedNotify", true); }
			set { inifile.Write("Growl", "ActivatedNotify", value); }
		}

		public bool DeActivatedNotify
		{
			get { return inifile.ReadBoolean("Growl", "DeActivatedNotify", true); }
			set { inifile.Write("Growl", "DeActivatedNotify", value); }
		}

		public bool StartRecordingNotify
		{
			get { return inifile.ReadBoolean("Growl", "StartRecordingNotify", true); }
			set { inifile.Write("Growl", "StartRecordingNotify", value); }
		}

		public bool StopRecordingNotify
		{
			get { return inifile.ReadBoolean("Growl", "StopRecordingNotify", true); }
			set { inifile.Write("Growl", "StopRecordingNotify", value); }
		}

		public bool RecordingSavedNotify
		{
			get { return inifile.ReadBoolean("Growl", "RecordingSavedNotify", true); }
			set { inifile.Write("Growl", "RecordingSavedNotify", value); }
		}

		public string Host
		{
			// An empty Host makes GrowlNotify connect without a host and port.
			get { return inifile.ReadString("Growl", "Host", ""); }
			set { inifile.Write("Growl", "Host", value); }
		}

		public Int32 Port
		{
			get { return inifile.ReadInteger("Growl", "Port", 23053); }
			set { inifile.Write("Growl", "Port", value); }
		}

		public string Password
		{
			get
			{
				try
				{
					string entry = inifile.ReadString("Growl", "Password", "");
					// An empty stored value means no password, so unprotecting is skipped.
					if (entry != string.Empty)
						return DataProtection.Unprotect(entry, "PROTECTION_KEY_PLACEHOLDER");
					
					return string.Empty;
				}
				catch
				{
					// Any read or unprotect failure is logged and treated as an empty password.
					LogManager.Instance.LogMessage("WARNING", "[Plugin.Growl] Password error");
					return string.Empty;
				}
			}
				
			// The value is protected with the same key the getter uses, so both must change
			// together.
			set { inifile.Write("Growl", "Password", DataProtection.Protect(value, "PROTECTION_KEY_PLACEHOLDER")); }
		}
	}
}
