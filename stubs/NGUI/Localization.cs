// Stand-in for NGUI's Localization: it only remembers the language the game picks; nothing here looks texts up.
public static class Localization
{
	public static string language = "English";
}
