// Stand-in for NGUI's inventory example (asset store): InvBaseItem, a kind of item with its slot, level range and model.
using UnityEngine;

[System.Serializable]
public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body, Shoulders, Bracers, Boots, Trinket }

	public int id16;
	public string name;
	public int minItemLevel;
	public int maxItemLevel;
	public Slot slot;
	public GameObject attachment;
}
