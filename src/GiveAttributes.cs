/*
 * Pickup trigger: when a Player-tagged collider with Atributos enters and an item is set, the
 * item's Atributo is added to it and this pickup is destroyed; otherwise the pickup stays.
 */
using UnityEngine;

public class GiveAttributes : MonoBehaviour
{
    public Item item;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            Atributos atrib = col.gameObject.GetComponent<Atributos>();

            if (atrib != null && item != null)
            {
                atrib.addAtributes(item.Atributo);
                Destroy(gameObject);
            }
        }
    }
}
