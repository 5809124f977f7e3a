// Stand-in for AdysTech.CredentialManager, which the NuGet registry here does not serve, and for the user's
// Windows credential store behind it, which Linux does not have: each target's user name and password are kept
// in one file under the user's application-data folder.
using System;
using System.IO;
using System.Net;

namespace AdysTech.CredentialManager
{
	public static class CredentialManager
	{
		private static string pathOf(string target)
		{
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CredentialManager", target);
		}

		public static void SaveCredentials(string target, NetworkCredential credential)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(pathOf(target)));
			File.WriteAllLines(pathOf(target), new string[] { credential.UserName, credential.Password });
		}

		public static NetworkCredential GetCredentials(string target)
		{
			if (!File.Exists(pathOf(target)))
			{
				return null;
			}
			string[] lines = File.ReadAllLines(pathOf(target));
			return new NetworkCredential(lines[0], lines[1]);
		}

		public static void RemoveCredentials(string target)
		{
			File.Delete(pathOf(target));
		}
	}
}
