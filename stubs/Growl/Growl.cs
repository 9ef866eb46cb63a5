// Stand-in for Growl for Windows: the connector's called members, and as Main, Growl itself.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;

namespace Growl.CoreLibrary
{
	public class BinaryData
	{
		/// <summary>
		/// The bytes are discarded, so icons never reach a request, unlike Growl for Windows'
		/// connector, which sends icon data with the registration.
		/// </summary>
		public BinaryData(byte[] data) { }
	}
}

namespace Growl.Connector.Cryptography
{
	public enum SymmetricAlgorithmType { PlainText }
}

namespace Growl.Connector
{
	public class Application
	{
		public string Name;
		public CoreLibrary.BinaryData Icon;

		public Application(string name) { Name = name; }
	}

	public class NotificationType
	{
		internal string Headers;

		public NotificationType(string name, string displayName, CoreLibrary.BinaryData icon, bool enabled)
		{
			Headers = "\r\nNotification-Name: " + name + "\r\nNotification-Display-Name: " + displayName + "\r\nNotification-Enabled: " + enabled + "\r\n";
		}
	}

	public class Notification
	{
		internal string Headers;

		public Notification(string applicationName, string notificationName, string id, string title, string text)
		{
			Headers = "Application-Name: " + applicationName + "\r\nNotification-Name: " + notificationName + "\r\nNotification-Title: " + title + "\r\nNotification-Text: " + text + "\r\n";
		}
	}

	public class GrowlConnector
	{
		string password, host;
		int port;

		public Cryptography.SymmetricAlgorithmType EncryptionAlgorithm;

		public GrowlConnector(string password) : this(password, "localhost", 23053) { }

		public GrowlConnector(string password, string host, int port)
		{
			this.password = password;
			this.host = host;
			this.port = port;
		}

		public void Register(Application application, NotificationType[] notificationTypes)
		{
			Send("REGISTER", "Application-Name: " + application.Name + "\r\nNotifications-Count: " + notificationTypes.Length + "\r\n" + String.Concat(notificationTypes.Select(type => type.Headers)));
		}

		public void Notify(Notification notification)
		{
			Send("NOTIFY", notification.Headers);
		}

		/// <summary>
		/// Sends synchronously and only writes failures to standard error, unlike the real
		/// connector, which works asynchronously and reports errors through its ErrorResponse
		/// event.
		/// </summary>
		void Send(string action, string headers)
		{
			string key = String.IsNullOrEmpty(password) ? "" : " " + Key(password, Guid.NewGuid().ToString("N"));
			try
			{
				using (TcpClient client = new TcpClient(host, port))
				{
					byte[] request = Encoding.UTF8.GetBytes("GNTP/1.0 " + action + " NONE" + key + "\r\n" + headers + "\r\n");
					client.GetStream().Write(request, 0, request.Length);
					client.Client.Shutdown(SocketShutdown.Send);
					string answer = new StreamReader(client.GetStream()).ReadToEnd();
					if (!answer.StartsWith("GNTP/1.0 -OK"))
						throw new IOException(answer.Trim());
				}
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("Growl " + action + " failed: " + e.Message);
			}
		}

		internal static string Key(string password, string salt)
		{
			byte[] basis = Encoding.UTF8.GetBytes(password).Concat(Enumerable.Range(0, salt.Length / 2).Select(i => Convert.ToByte(salt.Substring(i * 2, 2), 16))).ToArray();
			SHA256 sha = SHA256.Create();
			return "SHA256:" + BitConverter.ToString(sha.ComputeHash(sha.ComputeHash(basis))).Replace("-", "") + "." + salt;
		}
	}

	public class Listener : TcpListener
	{
		string password;
		public Action<string> Received = Console.WriteLine;

		public int Port { get { return ((IPEndPoint)LocalEndpoint).Port; } }

		public Listener(int port, string password) : base(IPAddress.Loopback, port)
		{
			this.password = password;
			Start();
		}

		public void Run()
		{
			while (true)
				using (TcpClient client = AcceptTcpClient())
				{
					string request = new StreamReader(client.GetStream()).ReadToEnd();
					string key = (request.Split('\r')[0] + " ").Split(' ')[3];
					bool ok = String.IsNullOrEmpty(password) || key == GrowlConnector.Key(password, key.Substring(key.IndexOf('.') + 1));
					Received(ok ? request : "refused: " + request);
					byte[] answer = Encoding.UTF8.GetBytes("GNTP/1.0 " + (ok ? "-OK" : "-ERROR") + " NONE\r\n\r\n");
					client.GetStream().Write(answer, 0, answer.Length);
				}
		}

		static void Main(string[] args)
		{
			new Listener(args.Length > 0 ? int.Parse(args[0]) : 23053, args.Length > 1 ? args[1] : null).Run();
		}
	}
}
