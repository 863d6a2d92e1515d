using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The game's texts by key. Each language is one table, Resources/Text_&lt;suffix&gt;.txt beside
/// the game assembly (the suffix as GetSuffixByLang gives it, e.g. Text_en.txt), one "key=value" a
/// line; "\n" in a value is a line break and a line starting with '#' is a comment. A key missing
/// from the chosen language is taken from English, and failing that the key itself is shown.
/// </summary>
public static class TextManager
{
	private static Dictionary<string, string> texts;
	private static Dictionary<string, string> englishTexts;

	public static string GetText(string key)
	{
		// Until a language is chosen, the active profile's language is used.
		if(texts == null)
			LoadLanguage(ProfileManager.activePlayerData != null ? ProfileManager.activePlayerData.language : SystemLanguage.English);

		string text;
		if(texts.TryGetValue(key, out text) || englishTexts.TryGetValue(key, out text))
			return text;
		return key;
	}

	public static void LoadLanguage(SystemLanguage language)
	{
		if(englishTexts == null)
			englishTexts = ReadTable(SystemLanguage.English);
		texts = (language == SystemLanguage.English) ? englishTexts : ReadTable(language);
	}

	/// <summary>
	/// The languages each edition offers, English first. Faroese stands for Latin American
	/// Spanish, as in Localization.
	/// </summary>
	public static SystemLanguage[] GetAvailableLanguages(APVersion version)
	{
		switch(version)
		{
		case APVersion.QUAVETRO_ES:
			return new SystemLanguage[] { SystemLanguage.English, SystemLanguage.Spanish, SystemLanguage.Faroese };
		case APVersion.QUAVETRO_TUR:
			return new SystemLanguage[] { SystemLanguage.English, SystemLanguage.Turkish };
		case APVersion.QUAVETRO_KOR:
			return new SystemLanguage[] { SystemLanguage.English, SystemLanguage.Korean };
		case APVersion.QUAVETRO_JP:
			return new SystemLanguage[] { SystemLanguage.English, SystemLanguage.Japanese };
		default:
			return new SystemLanguage[] { SystemLanguage.English, SystemLanguage.Spanish, SystemLanguage.French, SystemLanguage.German };
		}
	}

	/// <summary>
	/// The short name of a language, the same one Localization uses for the texture folders:
	/// "en", "es", "lat_es" (Faroese), "fr", "de", "tr", "kr", "jp"; any other language gives "en".
	/// </summary>
	public static string GetSuffixByLang(SystemLanguage language)
	{
		switch(language)
		{
		case SystemLanguage.Spanish: return "es";
		case SystemLanguage.Faroese: return "lat_es";
		case SystemLanguage.French: return "fr";
		case SystemLanguage.German: return "de";
		case SystemLanguage.Turkish: return "tr";
		case SystemLanguage.Korean: return "kr";
		case SystemLanguage.Japanese: return "jp";
		default: return "en";
		}
	}

	private static Dictionary<string, string> ReadTable(SystemLanguage language)
	{
		Dictionary<string, string> table = new Dictionary<string, string>();
		string path = Path.Combine(Path.GetDirectoryName(typeof(TextManager).Assembly.Location), "Resources", "Text_" + GetSuffixByLang(language) + ".txt");
		if(!File.Exists(path))
			return table;
		foreach(string line in File.ReadAllLines(path))
		{
			int separator = line.IndexOf('=');
			if(separator > 0 && !line.StartsWith("#"))
				table[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim().Replace("\\n", "\n");
		}
		return table;
	}
}
