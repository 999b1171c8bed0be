using UnityEngine;

/// <summary>
/// This is an example script designed to be attached to some game object. The purpose of this script is to automatically spawn an item's model when equipped,
/// and to destroy it when the item is un-equipped -- see the "SampleInventory" script for the expected syntax that must be used for this script to work.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;
	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Spawn the specified prefab, replacing whatever already exists attached to this game object.
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		// Attaching the same prefab again keeps the current child and spawns nothing.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;

			// A null prefab only removes the current model.
			if (mChild != null) Destroy(mChild);

			if (mPrefab != null)
			{
				// Spawn the prefab
				Transform t = transform;
				mChild = GameObject.Instantiate(mPrefab, t.position, t.rotation) as GameObject;

				Transform tc = mChild.transform;
				// Reparented after spawning, then the local transform is reset so the model sits
				// exactly on this point with unit scale.
				tc.parent = t;
				tc.localPosition = Vector3.zero;
				tc.localRotation = Quaternion.identity;
				tc.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
