/*
 * One-shot setup: on Start it finds the slot on this object if none is set and assigns the
 * database spell whose ID is assignSpell. It then removes itself, whether or not the assignment
 * happened.
 */
using UnityEngine;

public class RnMUI_Assign_SpellSlot : MonoBehaviour
{
	public RnMUI_SpellSlot slot;
	public NewUI_SpellDatabase spellDatabase;
	public int assignSpell;
	// Use this for initialization
	void Start ()
	{
		if (slot == null)
			slot = GetComponent<RnMUI_SpellSlot>();

		if (slot == null || spellDatabase == null)
		{
			Destruct ();
			return;
		}

		slot.Assign(spellDatabase.GetByID(assignSpell));

		Destruct();
	}

	// Destroy this script
	void Destruct()
	{
		DestroyImmediate(this);
	}
}
