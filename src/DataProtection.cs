/*
 * Encrypts text with Windows DPAPI for the current user, with the key's UTF-8 bytes as extra
 * entropy, and carries the result as Base64; Unprotect needs the same key and user.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Maintenance.DataSecurity
{
	static class DataProtection
	{
		public static string Protect(string value, string key)
		{
			return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(value), Encoding.UTF8.GetBytes(key), DataProtectionScope.CurrentUser));
		}

		public static string Unprotect(string entry, string key)
		{
			return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(entry), Encoding.UTF8.GetBytes(key), DataProtectionScope.CurrentUser));
		}
	}
}
