/*
 * Serves localized text. Each LocalStrings entry holds an ID and one string per language slot. At
 * initialization, the serialized array is wrapped in a static ID map so GetString can look up an
 * entry by ID and pick the slot given by the static language index. The index starts from
 * Property.LanguageIndex and can be changed with SetIndex.
 */
using UnityEngine;
using System;

public class GameString : EL_Singleton<GameString>
{
	[Serializable]
	public class LocalStrings : EL_IDMapValue<string>, IComparable<LocalStrings>
	{
		public string ID;
		public string[] Strings = new string[4];
		public LocalStrings ()
		{
			ID = string.Empty;
			for (int lIndex = 0; lIndex < 4; lIndex++)
				Strings[lIndex] = string.Empty;
		}
		
		public string GetID ()
		{
			return ID;
		}
		
		public int CompareTo (LocalStrings other)
		{
			return this.ID.CompareTo (other.ID);
		}
	}
  	
	private static LocalStrings[] sStrings = null;
	private static EL_IDMap<string, LocalStrings> sStringMap = null;
	private static int sIndex = Property.LanguageIndex;
	public LocalStrings[] Strings;
	public float[] characterSpacings;
	public float[] lineSpacings;

	public static void SetIndex (int iIndex)
	{
		sIndex = iIndex;
	}

	public static int GetIndex ()
	{
		return sIndex;
	}

	/// <summary>
	/// Returns empty for an unknown ID or an index past the entry's array; otherwise it turns the
	/// escape tokens into newlines, commas and double quotes.
	/// </summary>
	public static string GetString (string iID)
	{
		if(!sStringMap.ContainsKey(iID))
		{
			return string.Empty;
		}
		LocalStrings lLocalStrings = sStringMap[iID];
		if(sIndex >= lLocalStrings.Strings.Length)
		{
			return string.Empty;
		}
		return lLocalStrings.Strings[sIndex].Replace("\\n", "\n").Replace("<BR>", "\n").Replace("<CM>", ",").Replace("<DQ>", "\"");
	}
	protected override void Initialize ()
	{
		sStrings = Strings;
		sStringMap = new EL_IDMap<string, LocalStrings> (sStrings, string.Empty);
		sIndex = Property.LanguageIndex;
		this.enabled = false;
	}
}
