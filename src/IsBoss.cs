/*
 * When the boss is destroyed, its loot item is spawned where the boss stood; ShakeScreen bumps the
 * main camera's CameraScript.
 */
using UnityEngine;

public class IsBoss : MonoBehaviour
{
    public Item itemLoot;
    private bool isQuit = false;
    // Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    void OnApplicationQuit()
    {
        // Objects are also destroyed when the application quits, and this flag keeps OnDestroy
        // from spawning loot then.
        this.isQuit = true;
    }

    void OnDestroy()
    {
        if (!isQuit)
        {
            if (itemLoot != null)
            {
                GameObject goLoot = RepositoryItems.modeloItemConstruido(itemLoot);
                // The loot keeps the height the repository gave it and takes only the boss's x and
                // z.
                goLoot.transform.position = new Vector3(transform.position.x, goLoot.transform.position.y, transform.position.z);
            }
        }
    }

    public void ShakeScreen()
    {
        Camera.main.GetComponent<CameraScript>().bumpCamera();
    }

}
