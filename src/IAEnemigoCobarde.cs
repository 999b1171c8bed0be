/*
 * Fleeing enemy: it idles until the target comes within 4 units or esquiva is set, then runs to a
 * random NavMesh point near its room and idles again on arrival. Once its health drops below
 * maximum it turns aggressive, handing control to an IAEnemigoBase that Start targeted and
 * disabled, and then disables itself. SwitchState performs the entry action for each listed
 * old-to-new pair before storing the new state.
 */
using UnityEngine;
using System.Collections;

public class IAEnemigoCobarde : MonoBehaviour
{
    private IAEnemigoBase iaEB;
    public enum States
    {
        IDLE,
        MUERTE,
        HUIR,
        AGRESIVO,
        GOLPEA
    }

    public States state = States.IDLE;
    public Transform destiny;
    private Atributos atrib;
    private float timeParaProximoGolpe;
    private Vector3 positionRoom;
    private Animator animator;
    private Vector3 destination = new Vector3();
    private NavMeshAgent nma;
    private SmoothLookAt sml;
    /// <summary>
    /// Forces a flee on the next IDLE frame; esconderse clears it.
    /// </summary>
    public bool esquiva = false;
    public float multiplicadorVelocidad = 1.5f;
    private ActorSounds actorSounds;

    // Use this for initialization
    void Start()
    {
        this.state = States.IDLE;
        nma = this.GetComponent<NavMeshAgent>();
        // A zero stopping distance means the remainingDistance test ends a flee only at the escape
        // point itself.
        nma.stoppingDistance = 0.0f;
        nma.avoidancePriority = 1;
        atrib = this.GetComponent<Atributos>();
        animator = this.GetComponent<Animator>();
        sml = this.GetComponent<SmoothLookAt>();
        this.actorSounds = this.GetComponent<ActorSounds>();

        iaEB = this.GetComponent<IAEnemigoBase>();
        if (iaEB == null) {
            // The base AI is created when missing, pointed at destiny and kept off until agresivo.
            iaEB = gameObject.AddComponent<IAEnemigoBase>();
        }
        iaEB.goDestino = destiny.gameObject;
        iaEB.enabled = false;

        RoomEnemyControl room = this.GetComponent<RoomEnemyControl>();
        // Without a room, positionRoom stays at the origin and escape points are drawn around it.
        if (room.room != null)
        {
            positionRoom = room.room.transform.position;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (atrib.getSaludActual() <= 0)
        {
            SwitchState(IAEnemigoCobarde.States.MUERTE);
        }


        //Estados idle 
        if (this.state == States.IDLE)
        {
            if (Vector3.Distance(this.transform.position, this.destiny.transform.position) <= 4.0f || esquiva)
            {
                SwitchState(States.HUIR);
            }
        }
        //Estado huir
        if ((this.state == States.HUIR) && !nma.pathPending && (nma.remainingDistance <= 0.01))
        {
            // pathPending is checked first, because remainingDistance has no meaning until the
            // path has been computed.
            SwitchState(States.IDLE);
        }
        // Any damage at all, even one point, triggers AGRESIVO; this is checked every frame after
        // the flee logic.
        if (atrib.getSaludActual() < atrib.getSaludMaxima())
        {
            SwitchState(States.AGRESIVO);
        }
    }

    private void SwitchState(IAEnemigoCobarde.States newState)
    {
        if ((this.state != States.MUERTE) && (newState == States.MUERTE))
        {
            StartCoroutine("morir");
        }
        if ((this.state == States.IDLE) || (this.state == States.AGRESIVO))
        {
            if (newState == States.HUIR)
            {
                StartCoroutine("huir");
            }
        }
        if ((this.state == States.HUIR) && (newState == States.IDLE))
        {
            StartCoroutine("esconderse");
        }
        if ((this.state == States.IDLE) || (this.state == States.HUIR) || (this.state == States.GOLPEA))
        {
            if (newState == States.AGRESIVO )
            {
                agresivo();
            }
        }
        if ((this.state == States.IDLE) || (this.state == States.AGRESIVO))
        {
            if (newState == States.HUIR)
            {
                StartCoroutine("golpear");
            }
        }
        this.state = newState;
    }

    IEnumerator morir()
    {
        yield return null;
    }
    IEnumerator huir()
    {

        actorSounds.walk();
        // The flee multiplier is set before the agent and animation speeds are read from
        // getVelocidad.
        atrib.at.fmultiplicadorVelocidad = multiplicadorVelocidad;
        nma.speed = AtribUtils.getAgentSpeed(atrib.getVelocidad());
        // Look-at is turned off while fleeing, so SmoothLookAt does not turn the enemy back toward
        // the target.
        sml.enabled = false;
        nma.SetDestination(getEscapePoint());
        animator.SetFloat("velocity",1.0f);
        animator.speed = AtribUtils.getAnimationSpeed(atrib.getVelocidad());
        yield return null;
    }
    void agresivo()
    {
        actorSounds.stop();
        atrib.at.resetMultiplicadores();
        nma.speed = AtribUtils.getAgentSpeed(atrib.getVelocidad());
        animator.speed = AtribUtils.getAnimationSpeed(atrib.getVelocidad());
        
        // 1.5 units replaces the zero stopping distance used for fleeing, so the base AI stops
        // within strike range.
        nma.stoppingDistance = 1.5f;
        iaEB.enabled = true;
        sml.enabled = true;

        // Disabling this component stops its Update, so no further transitions happen here.
        this.enabled = false;
    }
    IEnumerator golpear()
    {
        actorSounds.golpea();
        // Stores the cooldown length itself, not a Time.time deadline.
        timeParaProximoGolpe = CombatLogic.getCoolDownGolpe(this.gameObject);
        yield return null;
    }

    IEnumerator esconderse()
    {
        actorSounds.stop();
        // With esquiva cleared, only the 4-unit check can start the next flee.
        esquiva = false;
        nma.speed = AtribUtils.getAgentSpeed(atrib.getVelocidad());
        sml.enabled = true;
        atrib.at.resetMultiplicadores();
        animator.SetFloat("velocity", 0.0f);
        animator.speed = AtribUtils.getAnimationSpeed(atrib.getVelocidad());
        yield return null;
    }

    private Vector3 getEscapePoint()
    {
        // Same sampling as the boss: up to 30 tries at offsets of 2 to 12 units along negative x
        // and z from the room, accepted when more than 4 units away and within 1 unit of the
        // NavMesh; otherwise the last raw sample is used.
        for (int i = 0; i < 30; i++)
        {
            float x = Random.Range(-2.0f, -12.0f) + this.positionRoom.x;
            float z = Random.Range(-2.0f, -12.0f) + this.positionRoom.z;
            this.destination = new Vector3(x, this.transform.position.y, z);
           
            NavMeshHit hit;
            if (Vector3.Distance(this.transform.position, this.destination) > 4 && NavMesh.SamplePosition(this.destination, out hit, 1, NavMesh.AllAreas))
            {
                this.destination = hit.position;
                return destination;
            }
        }

        Debug.Log("No se ha encontrado un punto valido, a saber donde ira");
        return destination;
    }
}
