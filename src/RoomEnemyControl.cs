using UnityEngine;

/// <summary>
/// On enemies: when the enemy is destroyed in play, its room has one enemy less.
/// </summary>
public class RoomEnemyControl : MonoBehaviour {

	public GameObject room;
	private bool isQuit = false;

	public void setRoom(GameObject _room)
	{
		room = _room;
	}

	void OnApplicationQuit()
	{
		this.isQuit = true;
	}

	void OnDestroy()
	{
		if(!isQuit && room != null)
		{
			room.GetComponent<RoomBlocker>().enemyCount--;
		}
	}
}
