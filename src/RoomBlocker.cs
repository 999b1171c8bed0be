using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On the room prefab: the doors close when the Player comes in while enemies remain, and open
/// when the last one is gone.
/// </summary>
public class RoomBlocker : MonoBehaviour {

	public List<GameObject> listDoors;
	public int enemyCount;
	public List<GameObject> bloquesDeFueraVisibles;
	private bool cerrada = false;

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.CompareTag("Player") && enemyCount > 0)
		{
			cierraPuertas(true);
		}
	}

	void Update()
	{
		if(cerrada && enemyCount <= 0)
		{
			cierraPuertas(false);
		}
	}

	private void cierraPuertas(bool cerrar)
	{
		cerrada = cerrar;
		foreach(GameObject puerta in listDoors)
		{
			foreach(Collider c in puerta.GetComponentsInChildren<Collider>())
			{
				c.enabled = cerrar;
			}
		}
	}
}
