/*
 * Ability pickup trigger: a Player with Habilidades gets habilidadEntrega fully recharged and
 * added, this object's clip is played and the pickup is destroyed; any Player with Atributos also
 * gains 50 power.
 */
using UnityEngine;

public class GiveHability : MonoBehaviour
{
    public Habilidad habilidadEntrega;

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            Habilidades habilidades = col.gameObject.GetComponent<Habilidades>();
            if (habilidades != null)
            {
                habilidadEntrega.recargaFull();
                habilidades.addHability(habilidadEntrega);

                //Audio
                //HACK-> dependecia del Audiosource
                GameObject go = new GameObject("audioHabilidad");
                // Sound is played from a new object that outlives this pickup and is destroyed
                // once the clip length has passed.
                AudioSource asO = this.GetComponent<AudioSource>();
                AudioSource asT = go.AddComponent<AudioSource>();
                asT.playOnAwake = false;
                asT.clip = asO.clip;
                asT.outputAudioMixerGroup = asO.outputAudioMixerGroup;
                asT.Play();
               
                Destroy(go, asT.clip.length);
                Destroy(gameObject);
            }
            // Still runs after the Destroy call above, since Unity destroys the object only at the
            // end of the frame.
            Atributos atrib = col.gameObject.GetComponent<Atributos>();
            if (atrib != null)
            {
                atrib.addPoder(50.0f);
            }
        }
    }
}
