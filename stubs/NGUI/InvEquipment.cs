// Stand-in for NGUI's inventory example (asset store): InvEquipment, the items a character wears, one a slot.
using UnityEngine;

public class InvEquipment : MonoBehaviour
{
	InvGameItem[] mItems = new InvGameItem[System.Enum.GetValues(typeof(InvBaseItem.Slot)).Length];

	public InvGameItem Equip(InvGameItem item)
	{
		return Replace(item.baseItem.slot, item);
	}

	// Puts item in slot, shows its model on the attachment points of that slot, returns what was there.
	// An item of another slot, or any item for slot None, is handed back and nothing changes.
	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
	{
		if (item != null && (slot == InvBaseItem.Slot.None || item.baseItem.slot != slot)) return item;
		InvGameItem prev = mItems[(int)slot];
		mItems[(int)slot] = item;
		GameObject prefab = (item != null) ? item.baseItem.attachment : null;
		// InvAttachmentPoint is a game script, in an assembly Stubs can't name: reached by reflection.
		foreach (MonoBehaviour mb in GetComponentsInChildren<MonoBehaviour>())
		{
			System.Type type = mb.GetType();
			if (type.Name == "InvAttachmentPoint" && (InvBaseItem.Slot)type.GetField("slot").GetValue(mb) == slot)
				type.GetMethod("Attach").Invoke(mb, new object[] { prefab });
		}
		return prev;
	}

	public InvGameItem GetItem(InvBaseItem.Slot slot)
	{
		return mItems[(int)slot];
	}
}
