/*
 * Drives the plug-in against an in-process Growl listener on a free loopback port and checks the
 * GNTP requests the listener collects; a separate test checks the configuration dialog against a
 * prepared ini file. Listen deletes the ini, starts the listener on a background thread and
 * returns a Settings aimed at it, and the requests list is filled from that thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Growl.Connector;
using Plugin.Growl;
using SnooperPlugin.Interface;
using Xunit;

public class PluginTests
{
	string ini = Path.Combine(Settings.AssemblyDirectory, "Plugin.Growl.ini");
	List<string> requests = new List<string>();

	Settings Listen(string password)
	{
		File.Delete(ini);
		// Port 0 lets the system choose a free port, which Listener.Port reads back after Start.
		Listener growl = new Listener(0, password) { Received = requests.Add };
		// A background thread, so the endless Run loop cannot keep the test process alive.
		new Thread(growl.Run) { IsBackground = true }.Start();
		return new Settings() { Host = "localhost", Port = growl.Port };
	}

	void ActivateAndRecord(bool discarded)
	{
		Notifications plugin = new Notifications();
		plugin.Activate();
		string finalFilename = "a.wav";
		plugin.Enable(RecordingMode.Continuous, ChannelMode.Mono, 8000, ".");
		plugin.Disable();
		plugin.RecordingStart();
		plugin.RecordingStop();
		plugin.RecordingDone(ref finalFilename, discarded);
	}

	[Fact]
	public void ActivateRegistersAndEachEventSendsItsNoticeWithThePassword()
	{
		Listen("secret").Password = "secret";
		Assert.DoesNotContain("secret", File.ReadAllText(ini));
		Assert.Equal("Growl notifier", new Notifications().Info().Name);
		ActivateAndRecord(false);
		// These are name and text pairs: request i+1, after the registration, uses entries 2i and
		// 2i+1, so i=1 expects Disable with Recording disabled.
		string[] notices = { "Enable", "Recording enabled \nMode: Continuous", "Disable", "Recording disabled", "Start", "Start recording", "Stop", "Stop recording", "Save", "Recording saved" };
		Assert.Contains("Notifications-Count: 5", requests[0]);
		Assert.All(requests, request => Assert.StartsWith("GNTP/1.0 ", request));
		for (int i = 0; i < 5; i++)
			Assert.EndsWith(String.Format("Name: {0}\r\nNotification-Title: {0}\r\nNotification-Text: {1}\r\n\r\n", notices[2 * i], notices[2 * i + 1]), requests[i + 1]);
	}

	[Fact]
	public void NoNoticeWhenSwitchedOffOrDiscarded()
	{
		Settings sets = Listen(null);
		// With only the saved notice on and the recording discarded, the registration is expected
		// to be the only request.
		sets.ActivatedNotify = sets.DeActivatedNotify = sets.StartRecordingNotify = sets.StopRecordingNotify = false;
		ActivateAndRecord(true);
		Assert.Single(requests);
	}

	[Fact]
	public void WriteRegistersFirstWhenNothingDid()
	{
		Settings sets = Listen(null);
		new GrowlNotify("App", new NotificationType[0]) { Host = sets.Host, Port = sets.Port }.Write("Note", "Title", "Text");
		Assert.StartsWith("GNTP/1.0 REGISTER", requests[0]);
		Assert.StartsWith("GNTP/1.0 NOTIFY", requests[1]);
	}

	[Fact]
	public void ConfigureShowsSettingsOrDefaultsAndOkSavesThem()
	{
		// The stored password cannot be unprotected, so the dialog is expected to show it empty,
		// show the default port 23053 and log a warning.
		File.WriteAllText(ini, "[Growl]\nStartRecordingNotify=False\nPassword=unreadable\n");
		frmConfigure form = new frmConfigure();
		Assert.Equal(new object[] { false, true, "", 23053m, "" }, new object[] { form.chkStartRecording.Checked, form.chkStopRecording.Checked, form.txtHost.Text, form.numPort.Value, form.txtPassword.Text });
		Assert.EndsWith("WARNING [Plugin.Growl] Password error\n", File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log.txt")));
		// Shown is raised inside ShowDialog's modal loop, so the edits and the click land in the
		// open dialog, and OK ends it.
		form.Shown += (sender, e) =>
		{
			form.chkStartRecording.Checked = true;
			form.numPort.Value = 1234;
			form.btnOK.PerformClick();
		};
		Assert.Equal(DialogResult.OK, form.ShowDialog());
		Assert.Equal(new object[] { true, 1234 }, new object[] { new Settings().StartRecordingNotify, new Settings().Port });
	}
}
