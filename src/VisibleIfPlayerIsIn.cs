using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On the room prefab: its blocks, and the neighbours' blocks seen from inside, slide in while the
/// Player is in the room and out when it leaves.
/// </summary>
public class VisibleIfPlayerIsIn : MonoBehaviour {

	// Set by BuildLevel after instantiation: the room starts shown.
	public bool def;

	// The room the Player entered last. Walking through a door it touches the new room's trigger
	// before it leaves the old one's, so a room it leaves leaves that room's blocks alone.
	private static VisibleIfPlayerIsIn salaDelPlayer;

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
			salaDelPlayer = this;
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
		HashSet<AnimCube> seQuedan = new HashSet<AnimCube>();
		if(!mostrar && salaDelPlayer != null && salaDelPlayer != this)
		{
			seQuedan.UnionWith(salaDelPlayer.bloques());
		}
		foreach(AnimCube ac in bloques())
		{
			if(!seQuedan.Contains(ac))
			{
				mueve(ac, mostrar, posicionPlayer);
			}
		}
	}

	private List<AnimCube> bloques()
	{
		List<AnimCube> lista = new List<AnimCube>(GetComponentsInChildren<AnimCube>());
		foreach(GameObject go in GetComponent<RoomBlocker>().bloquesDeFueraVisibles)
		{
			lista.Add(go.GetComponent<AnimCube>());
		}
		return lista;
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
