/*
 * Wraps one Growl connection for one application. Callers set Host, Password, Port and optionally
 * AppIcon, then RegisterApplication builds the connector and registers the application with its
 * notification types. Write sends a notification under one of those type names, and registers
 * first if no connector exists yet.
 */
using System;
using Growl.Connector;
using Growl.CoreLibrary;
using System.Drawing;
using System.ComponentModel;

namespace Plugin.Growl
{
	public class GrowlNotify
	{
		string applicationName;
		NotificationType[] notifyTypes;

		public String Password { get; set; }
		public String Host { get; set; }
		public int Port { get; set; }
		public BinaryData AppIcon { get; set; }

		GrowlConnector growl;
		Application application;


		public GrowlNotify(string appName, NotificationType[] notifyTypes)
		{
			// Default port, the same fallback Settings uses.
			Port = 23053;
			applicationName = appName;
			this.notifyTypes = notifyTypes;
		}

		public void RegisterApplication()
		{
			// A null or empty Host selects the constructor without host and port, so Port is
			// ignored then.
			if (String.IsNullOrEmpty(Host))
			{
				growl = new GrowlConnector(Password);
			}
			else
			{
				growl = new GrowlConnector(Password, Host, Port);
			}
			growl.EncryptionAlgorithm = global::Growl.Connector.Cryptography.SymmetricAlgorithmType.PlainText;

			application = new Application(applicationName);
			// With no AppIcon, the bundled enable image becomes the application icon.
			if(AppIcon == null)
				application.Icon = GetIconData(Resource.enable);
			else
				application.Icon = AppIcon;

			growl.Register(application, notifyTypes);
		}

		public void Write(string notifyName, string title, string text)
		{
			if (growl == null)
				RegisterApplication();

			// notifyName should match the name of one of the registered notification types; the
			// third argument is left null.
			Notification notification = new Notification(
				application.Name, notifyName,
				null, title, text
				);

			growl.Notify(notification);
		}

		public static BinaryData GetIconData(Bitmap Icon)
		{
			// The bitmap's type converter serialises it to a byte array, which BinaryData wraps.
			return new BinaryData(
				(byte[])TypeDescriptor.GetConverter(Icon).ConvertTo(Icon, typeof(byte[]))
			);
		}
	}
}
