using UnityEngine;

public class NewUI_SpellDatabase : ScriptableObject
{
	public UISpellInfo[] spells;

	// Get a spell by its place in the database
	public UISpellInfo Get(int index)
	{
		// Throws when index lies outside the spells array.
		return spells[index];
	}

	// Get a spell by its ID (this is potentially a slower method)
	public UISpellInfo GetByID(int ID)
	{
		// Linear scan: the first entry with a matching ID wins, and null means no match.
		for (int i = 0; i < spells.Length; i++)
		{
			if (spells[i].ID == ID)
				return spells[i];
		}
		return null;
	}
}
