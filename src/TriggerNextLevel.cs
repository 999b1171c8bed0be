using UnityEngine;

/// <summary>
/// On the exit room: the Player entering loads the next floor's scene.
/// </summary>
public class TriggerNextLevel : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.CompareTag("Player"))
		{
			Application.LoadLevel(Application.loadedLevel + 1);
		}
	}
}
