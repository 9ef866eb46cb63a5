/*
 * Builds a settings dialog in code: the constructor copies five notification switches and the
 * Growl host, port and password from a Settings instance into controls, and the OK click copies
 * them back. Nothing is reloaded afterwards, and Cancel skips the copy-back, which leaves the
 * Settings object as it was loaded.
 */
using System.Windows.Forms;

namespace Plugin.Growl
{
	class frmConfigure : Form
	{
		Settings sets = new Settings();
		CheckBox chkActivated = new CheckBox() { Text = "Recording enabled" };
		CheckBox chkDeActivated = new CheckBox() { Text = "Recording disabled" };
		internal CheckBox chkStartRecording = new CheckBox() { Text = "Recording started" };
		internal CheckBox chkStopRecording = new CheckBox() { Text = "Recording stopped" };
		CheckBox chkRecordingSaved = new CheckBox() { Text = "Recording saved" };
		internal TextBox txtHost = new TextBox();
		/// <summary>
		/// Minimum keeps its default of zero, so the box accepts 0 to 65535.
		/// </summary>
		internal NumericUpDown numPort = new NumericUpDown() { Maximum = 65535 };
		internal TextBox txtPassword = new TextBox() { UseSystemPasswordChar = true };
		internal Button btnOK = new Button() { Text = "OK", DialogResult = DialogResult.OK };

		public frmConfigure()
		{
			AutoSize = true;
			chkActivated.Checked = sets.ActivatedNotify;
			chkDeActivated.Checked = sets.DeActivatedNotify;
			chkStartRecording.Checked = sets.StartRecordingNotify;
			chkStopRecording.Checked = sets.StopRecordingNotify;
			chkRecordingSaved.Checked = sets.RecordingSavedNotify;
			txtHost.Text = sets.Host;
			// A stored port outside 0 to 65535 makes this assignment throw, so the form cannot be
			// built.
			numPort.Value = sets.Port;
			txtPassword.Text = sets.Password;
			Button btnCancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel };
			FlowLayoutPanel panel = new FlowLayoutPanel() { FlowDirection = FlowDirection.TopDown, AutoSize = true };
			panel.Controls.AddRange(new Control[] { chkActivated, chkDeActivated, chkStartRecording, chkStopRecording, chkRecordingSaved,
				new Label() { Text = "Host" }, txtHost, new Label() { Text = "Port" }, numPort, new Label() { Text = "Password" }, txtPassword, btnOK, btnCancel });
			// The port box alone keeps its default width; all other controls size to their
			// content.
			foreach (Control control in panel.Controls)
				control.AutoSize = !(control is NumericUpDown);
			Controls.Add(panel);
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			// Clicking OK runs this handler and, through the button's DialogResult, also closes a
			// modal dialog with OK; the port's decimal value is converted to int.
			btnOK.Click += (sender, e) =>
			{
				sets.ActivatedNotify = chkActivated.Checked;
				sets.DeActivatedNotify = chkDeActivated.Checked;
				sets.StartRecordingNotify = chkStartRecording.Checked;
				sets.StopRecordingNotify = chkStopRecording.Checked;
				sets.RecordingSavedNotify = chkRecordingSaved.Checked;
				sets.Host = txtHost.Text;
				sets.Port = (int)numPort.Value;
				sets.Password = txtPassword.Text;
			};
		}
	}
}
