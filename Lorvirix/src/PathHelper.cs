namespace Lorvirix
{
	using System;
	using System.Text.RegularExpressions;

	/// <summary>
	/// Stellt Methoden bereit, die die Handhabung eines Dateipfads erleichtern.
	/// </summary>
	public static class PathHelper
	{
		/// <summary>
		/// Gibt eine komprimierte Version des Pfads in der Form <c>%ROOT_RELATIVE_PATH</c> zurück, wenn der angegebene Dateipfads einen der folgenden Variablennamen als Präfix ersetzen kann: %ProgramFiles% und %AppData% (Alias %User%).
		/// </summary>
		/// <param name="filePath">Der Dateipfad in der absoluten Form der Festplattenbetriebsart.</param>
		/// <returns>Der komprimierte Dateipfad, anderenfalls wird <paramref name="filePath"/> unverändert zurückgegeben.</returns>
		public static string GetCompactPath(string filePath)
		{
			if (string.IsNullOrEmpty(filePath))
				return filePath;
			// Only a drive letter followed by two separators can start with a folder variable's
			// path; "C:\Program Files\App\a.txt" becomes "%ProgramFiles%\App\a.txt".
			if (Regex.IsMatch(filePath, @"^[a-zA-Z]:((\\|//).*?){2}"))
				foreach (string variable in new[] { "%ProgramFiles%", "%AppData%" })
				{
					string folder = Environment.ExpandEnvironmentVariables(variable);
					if (filePath.StartsWith(folder, StringComparison.OrdinalIgnoreCase))
						return variable + filePath.Substring(folder.Length);
				}
			return filePath;
		}
	}
}
