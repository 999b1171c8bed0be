/*
 * Boss state machine driven from Update: each frame it checks transitions in a fixed order (death,
 * end of summon, end of strike, walk, strike, summon) and then runs the per-state update.
 * SwitchState starts the matching coroutine or action for each listed old-to-new pair before
 * storing the new state; pairs it does not list change the state with no side effect. Summoning is
 * finished by invokeFromAnimator, which spawns minions, sets the next summon time and clears
 * isInvoking so Update can return to IDLE.
 */
using UnityEngine;
using System.Collections;

public class IABoss01 : MonoBehaviour
{
	public enum States
	{
		IDLE,
		MUERTE,
		INVOCAR,
		ANDAR,
		GOLPEA
	}
	/// <summary>
	/// Several transitions can chain within one frame, because each check reads the state the
	/// previous check may just have set.
	/// </summary>
	public States state = States.IDLE;
	public Transform destiny;
    private Atributos atrib;
   /// <summary>
   /// Absolute Time.time at which GOLPEA ends and the next strike is allowed; it starts at 0, so
   /// the first IDLE frame within range strikes at once.
   /// </summary>
   private float timeParaProximoGolpe;
   /// <summary>
   /// Next summon time; Start sets it half a second ahead and invokeFromAnimator pushes it
   /// timeCooldownInvocacion further.
   /// </summary>
   private float timeParaProximaInvocacion;
   private Vector3 positionRoom;
   private Animator animator;
   private Vector3 destination = new Vector3();
   private NavMeshAgent nma;
   private float timeStopAction = 0.0f;
   public GameObject particleHitPrefab;
   public GameObject prefabEnemyToInvoke;
   private GameObject thisRoom;
   public float multiplicadorVelocidad = 1.5f;
   public float timeCooldownInvocacion = 15.0f;
   public float timeInvocacion = 3.0f;
   /// <summary>
   /// True from the summon coroutine until invokeFromAnimator runs; while false, Update leaves
   /// INVOCAR.
   /// </summary>
   private bool isInvoking = false;
   /// <summary>
   /// Room blocker whose enemyCount each summoned minion raises by one.
   /// </summary>
   private RoomBlocker rb;

    // Use this for initialization
    void Start ()
    {
        this.state = States.IDLE;
	    nma =  this.GetComponent<NavMeshAgent>();
        nma.avoidancePriority = 1;
        atrib = this.GetComponent<Atributos>();
        atrib.at.fmultiplicadorVelocidad = multiplicadorVelocidad;
        animator = this.GetComponent<Animator>();
        timeParaProximaInvocacion = Time.time + 0.5f;
        timeStopAction = Time.time;
        RoomEnemyControl room = this.GetComponent<RoomEnemyControl>();
        if (room != null) {
            positionRoom = room.room.transform.position;
        }
        thisRoom = room.room;
        rb = thisRoom.GetComponent<RoomBlocker>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (atrib.getSaludActual() <= 0)
        {
            SwitchState(IABoss01.States.MUERTE);
        }

        // invocar sets isInvoking before its first yield, inside the same SwitchState call, so
        // this check fires only once invokeFromAnimator has cleared it.
        if (this.state == States.INVOCAR && !isInvoking) {
            SwitchState(States.IDLE);
        }

        if (this.state == States.GOLPEA && Time.time >= timeParaProximoGolpe )
        {
            SwitchState(States.IDLE);
        }

        // Walking starts beyond the agent's stoppingDistance and ends within it, using the same
        // threshold both ways.
        if ((this.state == States.IDLE) && (Vector3.Distance(this.transform.position , this.destiny.transform.position) > nma.stoppingDistance)) {
            SwitchState(States.ANDAR);
        }

        if (this.state == States.IDLE && Time.time >= timeParaProximoGolpe) {
            SwitchState(States.GOLPEA);
        }

        if (this.state == States.ANDAR && (Vector3.Distance(this.transform.position , this.destiny.transform.position) <= nma.stoppingDistance) ) {
            SwitchState(States.IDLE);
        }

        // A summon can interrupt IDLE or ANDAR but not a strike in progress.
        if (this.state == States.IDLE || this.state == States.ANDAR) {
            if (Time.time >= timeParaProximaInvocacion ) {
                SwitchState(States.INVOCAR);
            }
        }
    
        switch (this.state)
        {
            case States.ANDAR:
                UpdateAndar();
                break;

            case States.IDLE:
                UpdateIdle();
                break;

            case States.GOLPEA:
                UpdateGolpear();
                break;

            case States.INVOCAR:
                UpdateInvocar();
                break;

            case States.MUERTE:
                UpdateMorir();
                break;
        }      
	}

    private void SwitchState(IABoss01.States newState)
    {


        // Death side effects run once, on the first switch into MUERTE.
        if ((this.state != States.MUERTE) && (newState == States.MUERTE))
        {
            StartCoroutine("morir");
        }

        if (this.state == States.IDLE && newState == States.ANDAR )
        {
            StartCoroutine("andar");
        }

        if ((this.state == States.GOLPEA) || (this.state == States.INVOCAR) || (this.state == States.ANDAR))
        {
            if (newState == States.IDLE)
            {
                StartCoroutine("idle");
            }
        }

        if (this.state == States.IDLE || this.state == States.ANDAR ) {
            if (newState == States.GOLPEA)
            {
                golpear();
            }
        }

        if (this.state == States.IDLE || this.state == States.ANDAR) {
            if (newState == States.INVOCAR) {
                StartCoroutine("invocar");
            }
        }
        this.state = newState;
    }

    IEnumerator morir()
    {
        FindObjectOfType<MusicController>().endBossMusic();
        yield return null;
    }

    IEnumerator idle()
    {
        animator.SetFloat("velocity", 0.0f);
        yield return null;
    }
    IEnumerator andar()
    {
        isInvoking = false;
        nma.speed = 0.75f;
        nma.enabled = true;
        animator.SetFloat("velocity", 1.0f);
        yield return null;
    }

    void golpear()
    {
        Debug.Log("Inicio de golpear");
        // The nav agent stays disabled after a strike until andar enables it on the next walk.
        nma.enabled = false;
        animator.SetTrigger("hit");

        // The cooldown doubles as the strike duration: Update leaves GOLPEA when this time is
        // reached.
        timeParaProximoGolpe = Time.time + CombatLogic.getCoolDownGolpe(this.gameObject);
    }

    private Vector3 getEscapePoint()
    {
        // Up to 30 random points, offset 2 to 12 units along negative x and z from the room
        // position; a point is accepted when it is more than 4 units away and within 1 unit of the
        // NavMesh, then snapped onto it. If none qualifies, the last raw sample is returned.
        for (int i = 0; i < 30; i++)
        {
            float x = Random.Range(-2.0f, -12.0f) + this.positionRoom.x;
            float z = Random.Range(-2.0f, -12.0f) + this.positionRoom.z;
            this.destination = new Vector3(x, this.transform.position.y, z);
           
            NavMeshHit hit;
            if (Vector3.Distance(this.transform.position, this.destination) > 4 && NavMesh.SamplePosition(this.destination, out hit, 1, NavMesh.AllAreas) )
            {
                this.destination = hit.position;
                return destination;
            }
        }

        Debug.Log("No se ha encontrado un punto valido");
        return destination;
    }

    IEnumerator invocar()
    {
        nma.enabled = false;
        animator.SetTrigger("invoca");
        GetComponent<ActorSounds>().dispara();

        isInvoking = true;
        yield return null;
    }

    public void invokeFromAnimator()
    {
        timeStopAction = Time.time;
        timeParaProximaInvocacion = Time.time + timeCooldownInvocacion;

        if (prefabEnemyToInvoke != null)
        {
            invokeEnemyIn(-1 * this.transform.right);
            invokeEnemyIn(1 * this.transform.right);
            // At 40 of 100 health the ratio is 0.4, so a third minion also appears in front.
            if (atrib.getSaludActual() / atrib.getSaludMaxima() <= 0.4f)
            {
                invokeEnemyIn(2 * this.transform.forward);
            }
        }

        isInvoking = false;
    }

    private void invokeEnemyIn(Vector3 relativePositionToInvoke)
    {
        GameObject go;
        IAEnemigoBase ia;
        SmoothLookAt sla;
        RoomEnemyControl room;

        // Each minion starts with its nav agent stopped and disabled, aims at and chases the
        // boss's own target, and is counted in the room blocker.
        go = Instantiate(prefabEnemyToInvoke) as GameObject;
        NavMeshAgent nma = go.GetComponent<NavMeshAgent>();
        nma.Stop();
        nma.enabled = false;
        sla = go.GetComponent<SmoothLookAt>();
        room = go.GetComponent<RoomEnemyControl>();
        ia = go.GetComponent<IAEnemigoBase>();

        sla.target = this.destiny;
        room.setRoom(this.thisRoom);
        ia.goDestino = destiny.gameObject;

        go.transform.position = this.transform.position + relativePositionToInvoke;
        go.GetComponent<Atributos>().inactiveFlag = true;
        rb.enemyCount++;
    }

    void UpdateIdle()
    {

    }

    void UpdateMorir()
    {
    }
    void UpdateAndar()
    {
        // Uses the target's x and z at the boss's own height.
        var destination = new Vector3(destiny.transform.position.x, this.transform.position.y, destiny.transform.position.z);
        nma.SetDestination(destination);
    }
    void UpdateGolpear()
    {

    }

    void UpdateInvocar()
    {
    }

    private void pegaGolpeConRetardo()
    {
        // Reach is stoppingDistance plus Config.margenErrorGolpe.
        if (Vector3.Distance(this.transform.position, this.destiny.transform.position) <= nma.stoppingDistance + Config.margenErrorGolpe )
        {
            CombatLogic.hit(this.gameObject, destiny.gameObject);
            this.GetComponent<ActorSounds>().golpea();
        }
    }
}
