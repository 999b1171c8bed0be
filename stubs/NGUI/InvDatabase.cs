// Stand-in for NGUI's inventory example (asset store): InvDatabase, a scene's list of item kinds.
using System.Collections.Generic;
using UnityEngine;

public class InvDatabase : MonoBehaviour
{
	public List<InvBaseItem> items = new List<InvBaseItem>();

	// The databases of the scene.
	public static List<InvDatabase> list { get { return new List<InvDatabase>(FindObjectsOfType<InvDatabase>()); } }

	// An item's ID is its id16: the first item with that id16 in any of the scene's databases.
	public static InvBaseItem FindByID(int id)
	{
		foreach (InvDatabase db in list)
			foreach (InvBaseItem item in db.items)
				if (item.id16 == id)
					return item;
		return null;
	}
}
