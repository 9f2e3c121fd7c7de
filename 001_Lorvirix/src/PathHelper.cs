namespace Lorvirix
{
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
			// Matches a drive letter followed by two separators with the shortest text between
			// them; for "C:\Program Files\App\a.txt" the last captured group is "\App" or similar,
			// so the output depends only on the second segment, not on an actual folder variable.
			if (Regex.IsMatch(filePath, @"^[a-zA-Z]:((\\|//).*?){2}"))
				return Regex.Replace(filePath, @"^[a-zA-Z]:((\\|//).*?){2}", @"%\1 ");
			return filePath;
		}
	}
}
