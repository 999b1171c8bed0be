using UnityEngine;

public class NewUI_ItemDatabase : ScriptableObject
{
	public UIItemInfo[] items;

	// Get an item by its place in the database
	public UIItemInfo Get(int index)
	{
		// Throws when index lies outside the items array.
		return items[index];
	}

	// Get an item by its ID (this is potentially a slower method)
	public UIItemInfo GetByID(int ID)
	{
		// Linear scan: the first entry with a matching ID wins, and null means no match.
		for (int i = 0; i < items.Length; i++)
		{
			if (items[i].ID == ID)
				return items[i];
		}
		return null;
	}
}
