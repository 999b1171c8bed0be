using UnityEngine;

/// <summary>
/// On the room prefab: its blocks, and the neighbours' blocks seen from inside, slide in while the
/// Player is in the room and out when it leaves.
/// </summary>
public class VisibleIfPlayerIsIn : MonoBehaviour {

	// Set by BuildLevel after instantiation: the room starts shown.
	public bool def;

	void Start()
	{
		// The cubes were created after the room, so their Start (which reads defaultVisible)
		// runs after this one.
		if(def)
		{
			foreach(AnimCube ac in GetComponentsInChildren<AnimCube>())
			{
				ac.defaultVisible = true;
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.CompareTag("Player"))
		{
			mueveBloques(true, other.transform.position);
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.CompareTag("Player"))
		{
			mueveBloques(false, other.transform.position);
		}
	}

	private void mueveBloques(bool mostrar, Vector3 posicionPlayer)
	{
		foreach(AnimCube ac in GetComponentsInChildren<AnimCube>())
		{
			mueve(ac, mostrar, posicionPlayer);
		}
		foreach(GameObject go in GetComponent<RoomBlocker>().bloquesDeFueraVisibles)
		{
			mueve(go.GetComponent<AnimCube>(), mostrar, posicionPlayer);
		}
	}

	private void mueve(AnimCube ac, bool mostrar, Vector3 posicionPlayer)
	{
		if(mostrar)
		{
			ac.show(posicionPlayer);
		}
		else
		{
			ac.hide(posicionPlayer);
		}
		// Its Update runs the slide.
		ac.enabled = true;
	}
}
