// Stand-in for the recording host: its plug-in interface, and as Main an example host.
using System;
using System.Reflection;

namespace SnooperPlugin.Interface
{
	public enum RecordingMode { Voice, Continuous }

	public enum ChannelMode { Mono, Stereo }

	public class ProgInfo
	{
		public string Name, Description, Version;
	}

	public abstract class StandardPlugin
	{
		public abstract ProgInfo Info();
		public virtual void Activate() { }
		public virtual void Enable(RecordingMode rmode, ChannelMode mode, int rate, string recordingPath) { }
		public virtual void Disable() { }
		public virtual void RecordingStart() { }
		public virtual void RecordingStop() { }
		public virtual void RecordingDone(ref string finalFilename, bool discarded) { }
		public virtual void Configure() { }
	}

	static class Host
	{
		[STAThread]
		static void Main(string[] args)
		{
			foreach (Type type in Assembly.LoadFrom(args[0]).GetTypes())
			{
				if (type.IsAbstract || !typeof(StandardPlugin).IsAssignableFrom(type))
					continue;
				StandardPlugin plugin = (StandardPlugin)Activator.CreateInstance(type);
				ProgInfo info = plugin.Info();
				Console.WriteLine(info.Name + " " + info.Version + ": " + info.Description);
				plugin.Activate();
				for (int i = 1; i < args.Length; i++)
				{
					Console.WriteLine("event: " + args[i]);
					string finalFilename = "recording.wav";
					switch (args[i])
					{
						case "enable": plugin.Enable(RecordingMode.Voice, ChannelMode.Mono, 44100, "."); break;
						case "disable": plugin.Disable(); break;
						case "start": plugin.RecordingStart(); break;
						case "stop": plugin.RecordingStop(); break;
						case "save": plugin.RecordingDone(ref finalFilename, false); break;
						case "discard": plugin.RecordingDone(ref finalFilename, true); break;
						case "configure": plugin.Configure(); break;
					}
				}
			}
		}
	}
}
