/*
 * Plugin that turns recorder lifecycle events into Growl notifications. Activate builds five
 * notification types and a GrowlNotify from the ini settings, then registers it. Each event
 * handler then reads fresh Settings and, if that event's flag is on, calls Write with the matching
 * type name. Activate must run before any handler, because the handlers call growler directly.
 */
using System;
using SnooperPlugin.Interface;
using Growl.Connector;
using System.Reflection;
using System.Windows.Forms;

namespace Plugin.Growl
{
	class Notifications : StandardPlugin
	{
		/// <summary>
		/// Created in SetupGrowl and shared by every handler.
		/// </summary>
		GrowlNotify growler;

		public override ProgInfo Info()
		{
			return new ProgInfo() { 
				Description = "Send notifications to Growl for Windows"
				,
				Name = "Growl notifier"
				,
				Version = Assembly.GetExecutingAssembly().GetName().Version.ToString()
			};
		}

		#region Plugin interface implementation
		public override void Activate()
		{
			SetupGrowl();
			base.Activate();
		}

		public override void Enable(RecordingMode rmode, ChannelMode mode, int rate, string recordingPath)
		{
			Settings sets = new Settings();
			if (sets.ActivatedNotify)
			{
				base.Enable(rmode, mode, rate, recordingPath);
				// "Enable" matches the type name registered in SetupGrowl; the message also shows
				// the recording mode.
				growler.Write("Enable", "Enable", "Recording enabled \nMode: " + rmode.ToString());
			}
		}

		public override void Disable()
		{
			Settings sets = new Settings();
			if (sets.DeActivatedNotify)
				growler.Write("Disable", "Disable", "Recording disabled");
		}

		public override void RecordingStart()
		{
			base.RecordingStart();
			// A new Settings is read on each event, so flag changes saved by the dialog apply to
			// the next event.
			Settings sets = new Settings();
			if (sets.StartRecordingNotify)
				growler.Write("Start", "Start", "Start recording");
		}

		public override void RecordingStop()
		{
			base.RecordingStop();
			Settings sets = new Settings();
			if (sets.StopRecordingNotify)
				growler.Write("Stop", "Stop", "Stop recording");
		}

		public override void RecordingDone(ref string finalFilename, bool discarded)
		{
			Settings sets = new Settings();
			// Discarded recordings never notify, whatever the flag says.
			if (!discarded && sets.RecordingSavedNotify)
				growler.Write("Save", "Save", "Recording saved");
		}

		public override void Configure()
		{
			// Host, port and password edits here do not reach the existing connector, which keeps
			// the values read in SetupGrowl.
			new frmConfigure().ShowDialog();
		}
		#endregion

		private void SetupGrowl()
		{
			// Each type's name is the string the handlers pass to Write; the final true marks the
			// type as enabled.
			NotificationType enableType = new NotificationType("Enable", "Enable", GrowlNotify.GetIconData(Resource.enable), true);
			NotificationType disableType = new NotificationType("Disable", "Disable", GrowlNotify.GetIconData(Resource.disable), true);
			NotificationType startType = new NotificationType("Start", "Start", GrowlNotify.GetIconData(Resource.start), true);
			NotificationType stopType = new NotificationType("Stop", "Stop", GrowlNotify.GetIconData(Resource.stop), true);
			NotificationType saveType = new NotificationType("Save", "Save", GrowlNotify.GetIconData(Resource.save), true);

			NotificationType[] notifyTypes = new NotificationType[] { enableType, disableType, startType, stopType, saveType };
			growler = new GrowlNotify("Snooper Pro", notifyTypes) { AppIcon = GrowlNotify.GetIconData(Resource.enable) };
			Settings sets = new Settings();
			growler.Host = sets.Host;
			growler.Password = sets.Password;
			growler.Port = sets.Port;
			// Registering here uses the ini values at once instead of leaving it to the first
			// Write.
			growler.RegisterApplication();
		}
	}
}
