/*
 * Appends each message as one line, local time then level then text, to log.txt in the
 * application's base directory.
 */
using System;
using System.IO;

namespace Maintenance
{
	class LogManager
	{
		public static readonly LogManager Instance = new LogManager();

		public void LogMessage(string level, string message)
		{
			File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log.txt"), DateTime.Now + " " + level + " " + message + Environment.NewLine);
		}
	}
}
