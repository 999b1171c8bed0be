// Stand-in for the RnM UI asset-store pack: RnMUI_ItemSlot, an inventory slot showing an item.
using UnityEngine;

public class RnMUI_ItemSlot : MonoBehaviour
{
	UIItemInfo itemInfo;

	public void Assign(UIItemInfo info)
	{
		itemInfo = info;
	}

	public UIItemInfo GetItemInfo()
	{
		return itemInfo;
	}
}
