/*
 * Holds the game's current language in a static field that other scripts read. Start loads it from
 * PlayerPrefs, and SetLanguage changes it and saves it.
 */
using UnityEngine;
using System.Collections.Generic;

public class A_Language : MonoBehaviour
{
    public enum Language
    {
        TURKISH,
        ENGLISH
    };
    public static Language language;
    static Dictionary<string, int> q;
    static string LanguageStringName(Language l)
    {
        if (l == Language.ENGLISH)
            return "ENGLISH";
        if (l == Language.TURKISH)
            return "TURKISH";
        return "NULL";
    }
	void Start () 
    {
        // If the key is missing, the lookup falls back to ENGLISH. A stored value other than the
        // two names leaves language unchanged.
        string s = PlayerPrefs.GetString("Language", LanguageStringName(Language.ENGLISH));
        print("PlayerPrefs language is " + s);
        if(s == "ENGLISH")
            language = Language.ENGLISH;
        if (s == "TURKISH")
            language = Language.TURKISH;
	}
    public static void SetLanguage(Language newLanguage)
    {
        language = newLanguage;
        // The enum is stored as its text name, which Start compares against when it loads.
        print("new language is " + LanguageStringName(newLanguage));
        PlayerPrefs.SetString("Language", LanguageStringName(newLanguage));
    }
	
	void Update () {
	
	}
}
