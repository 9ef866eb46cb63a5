/*
 * Reads and writes key=value lines under [section] headers in one text file; every call rereads
 * the whole file through Find, and Write saves all of it back.
 */
using System.Collections.Generic;
using System.IO;

namespace IniHandler
{
	class IniReader
	{
		string fileName;
		List<string> lines;

		public IniReader(string fileName)
		{
			this.fileName = fileName;
		}

		public string ReadString(string section, string key, string defaultValue)
		{
			int index = Find(section, key);
			// Skips the key and its '=', so a stored empty value gives an empty string, not the
			// default.
			return index < 0 ? defaultValue : lines[index].Substring(key.Length + 1);
		}

		public int ReadInteger(string section, string key, int defaultValue)
		{
			// A missing key parses the default's own text; a stored non-number throws
			// FormatException.
			return int.Parse(ReadString(section, key, defaultValue.ToString()));
		}

		public bool ReadBoolean(string section, string key, bool defaultValue)
		{
			return bool.Parse(ReadString(section, key, defaultValue.ToString()));
		}

		public void Write(string section, string key, object value)
		{
			int index = Find(section, key);
			if (index < 0)
			{
				if (!lines.Contains("[" + section + "]"))
					lines.Add("[" + section + "]");
				// New sections go at the end, and new keys go straight below the header: writing
				// y=2 into [A] holding x=1 gives [A], y=2, x=1.
				lines.Insert(index = lines.IndexOf("[" + section + "]") + 1, "");
			}
			lines[index] = key + "=" + value;
			File.WriteAllLines(fileName, lines);
		}

		// Loads the lines; the index of the key in the section, or -1.
		int Find(string section, string key)
		{
			lines = File.Exists(fileName) ? new List<string>(File.ReadAllLines(fileName)) : new List<string>();
			int start = lines.IndexOf("[" + section + "]");
			for (int i = start + 1; start >= 0 && i < lines.Count && !lines[i].StartsWith("["); i++)
				if (lines[i].StartsWith(key + "="))
					return i;
			return -1;
		}
	}
}
