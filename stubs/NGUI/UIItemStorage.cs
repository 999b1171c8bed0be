// Stand-in for NGUI's inventory example (asset store): UIItemStorage, a numbered store of items.
using System.Collections.Generic;
using UnityEngine;

public class UIItemStorage : MonoBehaviour
{
	List<InvGameItem> mItems = new List<InvGameItem>();

	public InvGameItem GetItem(int slot)
	{
		return (slot < mItems.Count) ? mItems[slot] : null;
	}

	// Puts item in slot and returns what was there.
	public InvGameItem Replace(int slot, InvGameItem item)
	{
		while (mItems.Count <= slot)
			mItems.Add(null);
		InvGameItem prev = mItems[slot];
		mItems[slot] = item;
		return prev;
	}
}
