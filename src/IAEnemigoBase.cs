/*
 * Chasing melee AI: Update sends the NavMeshAgent to goDestino while no strike cooldown is
 * pending, and LateUpdate checks for arrival. Within stopping range the agent is swapped for the
 * NavMeshObstacle and a strike is triggered on the animator; pegaGolpeConRetardo then applies
 * CombatLogic damage only if the target is still within reach.
 */
using UnityEngine;

public class IAEnemigoBase : MonoBehaviour
{
    public GameObject goDestino;
    NavMeshAgent nma;
    NavMeshObstacle nmo;
    public GameObject particleHitPrefab;
    private Animator anim;
    private ActorSounds actorSounds;
    /// <summary>
    /// Time.time at which the next strike may start; it also gates path updates in Update.
    /// </summary>
    private float ifTimeProximoGolpe;
    // Use this for initialization
    void Awake()
    {
        nma = transform.GetComponent<NavMeshAgent>();
        nmo = transform.GetComponent<NavMeshObstacle>();
        // Agent and obstacle are kept mutually exclusive, and controlallegada toggles them.
        nmo.enabled = false;
        anim = this.GetComponent<Animator>();
        actorSounds = this.GetComponent<ActorSounds>();
    }

    void Update()
    {
        if (goDestino == null)
        {
            Debug.Log("No se ha definido un destino para el script IAEnemigoBase");
        }
        else
        {
            if (Time.time >= ifTimeProximoGolpe && nma != null && nma.enabled == true)
            {
                nma.destination = goDestino.transform.position;
            }
        }
    }

    void LateUpdate()
    {
        controlallegada();
    }

    private bool controlallegada()
    {
        bool salida = false;
        if (goDestino != null)
        {
            if (Vector3.Distance(transform.position, goDestino.transform.position) <= nma.stoppingDistance )
            {
                salida = true;
                anim.SetFloat("velocity", 0.0f);
                nma.enabled = false;
                nmo.enabled = true;
                golpea();
            }
            else
            {
                anim.SetFloat("velocity", 2.0f);
                nmo.enabled = false;
                nma.enabled = true;
            }
        }
        return salida;
    }

    private void golpea()
    {
        if (Time.time >= ifTimeProximoGolpe)
        {
            anim.SetTrigger("hit");

            // Half a second less than the cooldown; an Enemy with a 1.7s cooldown strikes again
            // 1.2s later.
            ifTimeProximoGolpe = Time.time + CombatLogic.getCoolDownGolpe(this.gameObject) - 0.5f;
            
        }
    }

    public void pegaGolpeConRetardo()
    {
        // Reach is stoppingDistance plus the Config margin, so a target that stepped slightly back
        // still gets hit.
        if (Vector3.Distance(this.transform.position, this.goDestino.transform.position) <= nma.stoppingDistance + Config.margenErrorGolpe)
        {
            CombatLogic.hit(this.gameObject, goDestino);
            this.actorSounds.golpea();
        }
    }

}
