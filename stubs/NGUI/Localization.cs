// Stand-in for NGUI's Localization: Get answers from a key/value table the host fills with Set, the key itself when missing.
using System.Collections.Generic;

public static class Localization
{
	static readonly Dictionary<string, string> values = new Dictionary<string, string>();

	// Only remembered: the table is the one the host set, whatever the language.
	public static string language = "English";

	public static void Set(string key, string value) { values[key] = value; }

	public static string Get(string key)
	{
		string value;
		return key != null && values.TryGetValue(key, out value) ? value : key;
	}
}
