// Replacement for the SmartLocalization plug-in: the texts come from the game's language file,
// Language.txt beside the program, as "key=value" lines.
using System;
using System.Collections.Generic;
using System.IO;

namespace SmartLocalization
{
	public class LanguageManager
	{
		public static readonly LanguageManager Instance = new LanguageManager();

		Dictionary<string, string> texts = new Dictionary<string, string>();

		LanguageManager()
		{
			foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Language.txt")))
			{
				int split = line.IndexOf('=');
				if (split > 0)
					texts[line.Substring(0, split)] = line.Substring(split + 1);
			}
		}

		// null for a key that the file lacks
		public string GetTextValue(string key)
		{
			string value;
			texts.TryGetValue(key, out value);
			return value;
		}
	}
}
