using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Script used by the "Equip Random Item" button.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		// Draws only from the first database's item list.
		List<InvBaseItem> items = InvDatabase.list[0].items;
		// An empty list equips nothing.
		if (items.Count == 0) return;

		int qualityCount = 12;

		// Pick a random item
		int index = UnityEngine.Random.Range(0, items.Count);
		InvBaseItem baseItem = items[index];
		InvGameItem item = new InvGameItem(index, baseItem);

		// Assign the proper item level and quality
		item.quality = (InvGameItem.Quality)UnityEngine.Random.Range(0, qualityCount);
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);

		// Equip it
		equipment.Equip( item );
	}
}
