// Stand-in for NGUI's inventory example (asset store): UIItemSlot, a clickable slot that swaps its item with the cursor's.
using UnityEngine;

public abstract class UIItemSlot : MonoBehaviour
{
	// The item the cursor holds: picked up from one slot, put down in another.
	public static InvGameItem heldItem;

	protected abstract InvGameItem observedItem { get; }

	protected abstract InvGameItem Replace(InvGameItem item);

	void OnClick()
	{
		heldItem = Replace(heldItem);
	}
}
