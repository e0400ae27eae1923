/*
 * Holds a string in English and Turkish. s returns the Turkish one only when the current language
 * is Turkish.
 */
using UnityEngine;

public struct A_Dizgi
{
	public string tr;
	public string eng;
	public string s
	{
		get
		{
			switch(A_Language.language)
			{
				case A_Language.Language.TURKISH: return tr;
				default: return eng;
			}
		}
	}

	public void Set(string _eng, string _tr)
	{
		tr = _tr;
		eng = _eng;
	}
}
