// Stand-in for the RnM UI asset-store pack: RnMUI_EquipSlot, an equipment slot showing an item.
using UnityEngine;

public class RnMUI_EquipSlot : MonoBehaviour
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
