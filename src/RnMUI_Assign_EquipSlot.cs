/*
 * One-shot setup: on Start it finds the slot on this object if none is set and assigns the
 * database item whose ID is assignItem. It then removes itself, whether or not the assignment
 * happened.
 */
using UnityEngine;

public class RnMUI_Assign_EquipSlot : MonoBehaviour
{
	public RnMUI_EquipSlot slot;
	public NewUI_ItemDatabase itemDatabase;
	public int assignItem;
	// Use this for initialization
	void Start ()
	{
		if (slot == null)
			slot = GetComponent<RnMUI_EquipSlot>();

		if (slot == null || itemDatabase == null)
		{
			Destruct ();
			return;
		}

		slot.Assign(itemDatabase.GetByID(assignItem));

		Destruct();
	}

	// Destroy this script
	void Destruct()
	{
		DestroyImmediate(this);
	}
}
