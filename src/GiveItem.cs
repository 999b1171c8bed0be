/*
 * Item pickup trigger: for a Player with Atributos and a set item, it adds the item's attributes,
 * shows a popup with the item's name, text and sprite, plays this object's clip and destroys the
 * pickup.
 */
using UnityEngine;

public class GiveItem : MonoBehaviour
{
    public Item item;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	void OnTriggerEnter (Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            Atributos atrib = col.gameObject.GetComponent<Atributos>();
            if (atrib != null && item != null)
            {
                atrib.addAtributes(item.Atributo);
                UILogic.showPopupInfo(item.name, item.getPowerUpText(), item.spriteItem);
              
                //HACK-> dependecia del Audiosource
                GameObject go = new GameObject("audioItem");
                // The clip is replayed on a new object because this one is destroyed below; that
                // object is removed after the clip's length.
                AudioSource asO = this.GetComponent<AudioSource>();
                AudioSource asT = go.AddComponent<AudioSource>();
                asT.playOnAwake = false;
                asT.clip = asO.clip;
                asT.outputAudioMixerGroup = asO.outputAudioMixerGroup;
                asT.Play();
               
                Destroy(go, asT.clip.length);
                Destroy(gameObject);
            }
        }
	}
}
