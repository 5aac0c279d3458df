/*
 * Shared settings: the culture's two-letter language code, captured once when the type is
 * initialized, and a registry key path.
 */
using System.Globalization;

namespace QuaviNor
{
	public class CommonParameters
	{
		public static string CurrentLanguage = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;

        public static string WinLogon = "SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\Winlogon";
	}
}
