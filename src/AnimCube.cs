/*
 * Slides an object between its resting position and an offset hidden position after a
 * distance-based delay, turning its renderers on for the trip and setting them to the target
 * visibility on arrival. Start records positionDefault, derives positionHidden from moveRelative,
 * places the object and disables the component. hide and show pick a start and destination,
 * compute the delay from a given point, stamp startTime and set moving. Update, once the component
 * is enabled, lerps toward the destination and disables itself on arrival. moveAccordinglyPlayer
 * skips that state and sets the position directly from the player's distance.
 */
using UnityEngine;
using System.Collections;

public class AnimCube : MonoBehaviour {

	public Vector3 moveRelative;
	public float tiempoRetardo;
	public bool defaultVisible;
	public Vector3 positionDefault;
	public Vector3 positionHidden;
	public Vector3 positionCurrent;
	public Vector3 positionDestiny;

	private float journeyLength;
	public float relativeSpeed;
	public float speed = 1;
	public bool moving = false;

	private float startTime;
	private MeshRenderer mesh;
	private SpriteRenderer spRenderer;

	private bool visible;
	private bool initialized = false;
	private float distanceToPlayerForStartingMoving = 15;
	private float distanceToPlayerForFinishMoving = 6;

	public float retardoMaximo = 1;

	public bool Bastionizado;
	private Vector3 positionDesde;
	public float shakefactor;

	void Start(){
		mesh = gameObject.GetComponent<MeshRenderer>();
		spRenderer = gameObject.GetComponent<SpriteRenderer>();
		tiempoRetardo = 0;
		relativeSpeed = speed;
		if(transform.position.y < 0)
		{
			// Below y = 0 the vertical offset is jittered and flipped: moveRelative.y 10 with a
			// random 2 gives -12.
			moveRelative = new Vector3(moveRelative.x, -(moveRelative.y+Random.Range(-3f,3f)), moveRelative.z);
		}
		positionDefault = gameObject.transform.position;
		moving = false;
		
		positionHidden = positionDefault+moveRelative;
		
		// The lerp fraction in Update is scaled by this full default-to-hidden distance, even when
		// a move starts midway.
		journeyLength = Vector3.Distance(positionDefault, positionHidden);
		if(defaultVisible)
		{
			positionCurrent = positionDefault;
		}
		else
		{
			positionCurrent = positionHidden;
			transform.position = positionHidden;
		}
		visible = defaultVisible;
		if(mesh != null)
		{
			mesh.enabled = visible;
		}
		if(spRenderer != null)
		{
			spRenderer.enabled = visible;
		}

		initialized = true;
		// The component stays disabled until something else enables it; hide and show only set
		// moving.
		enabled = false;
	}

	void Update()
	{
		if(moving)
		{
			if(Time.time > startTime+tiempoRetardo)
			{
				if(mesh != null)
				{
					mesh.enabled = true;
				}
				if(spRenderer != null)
				{
					spRenderer.enabled = true;
				}
				// Time since the delay ended, times speed, as a fraction of journeyLength: a
				// length of 5 at speed 1 reaches the end after 5 seconds.
				float distCovered = (Time.time - (startTime+tiempoRetardo))*relativeSpeed;
				float fracJourney = distCovered / journeyLength;
				transform.position = Vector3.Lerp (positionDesde, positionDestiny, fracJourney);
				// Vector3.Lerp clamps its fraction to 1, so once the fraction passes 1 the
				// position equals positionDestiny and this branch finishes the move.
				if(transform.position == positionDestiny)
				{
					moving = false;
					positionCurrent = positionDestiny;
					if(mesh != null)
					{
						mesh.enabled = visible;
					}
					if(spRenderer != null)
					{
						spRenderer.enabled = visible;
					}

					if(shakefactor>0)
					{
						Hashtable shakeArgs = iTween.Hash("x", shakefactor, "looptype", iTween.LoopType.loop);
						iTween.ShakePosition(gameObject, shakeArgs);
					}
					if(positionDesde != positionDestiny)
					{
						iTween.ScaleFrom(gameObject, transform.localScale*1.2f, 0.2f);
					}

					enabled = false;
				}
			}
		}
	}

	public void hideForever(Vector3 puntoSalida)
	{
		hide(puntoSalida);
		Invoke("disableObject", retardoMaximo);
	}

	void disableObject()
	{
		gameObject.SetActive(false);
	}

	public void hide(Vector3 puntoSalida)
	{
		visible = false;
		// If the object is rendered, the move starts from where it is now, possibly mid-move;
		// otherwise it starts from its resting position.
		if((mesh != null && mesh.enabled) || (spRenderer!=null && spRenderer.enabled))
		{
			positionDesde = gameObject.transform.position;
		}
		else
		{
			positionDesde = positionDefault;
		}
		positionDestiny = positionHidden;
		if(positionDefault.y > 0)
		{
			asignRelativeSpeedFadeIN(puntoSalida);
		}
		else
		{
			asignRelativeSpeedFadeOUT(puntoSalida);
		}
		startTime = Time.time;
		moving = true;
	}

	public void show(Vector3 puntoEntrada)
	{
		if(mesh != null && mesh.enabled)
		{
			positionDesde = gameObject.transform.position;
		}
		else
		{
			positionDesde = positionHidden;
		}
		visible = true;
		
		// If the object is already at, or heading to, its resting position, nothing restarts.
		if(positionDestiny!=positionDefault)
		{
			positionDestiny = positionDefault;
			asignRelativeSpeedFadeIN(puntoEntrada);
			startTime = Time.time;
			moving = true;
		}
	}

	void asignRelativeSpeedFadeIN(Vector3 puntoEntrada)
	{
		float distancia = Vector3.Distance(positionDefault, puntoEntrada);
		// The delay grows with distance from the point: 7.5 units away with retardoMaximo 1 gives
		// 7.5 / (15 / 1) = 0.5 seconds.
		tiempoRetardo = distancia / (distanceToPlayerForStartingMoving / retardoMaximo);
		relativeSpeed = speed;
	}
	
	void asignRelativeSpeedFadeOUT(Vector3 puntoEntrada)
	{
		float distancia = Vector3.Distance(positionDefault, puntoEntrada);
		// This is retardoMaximo minus the fade-in delay, so 0 units gives 1 second and 15 units
		// gives 0.
		tiempoRetardo = - (distancia / (distanceToPlayerForStartingMoving / retardoMaximo)-retardoMaximo);
		relativeSpeed = speed;
	}


	public void moveAccordinglyPlayer(Vector3 _position)
	{
		if(initialized)
		{
			if(mesh != null)
			{
				mesh.enabled = true;
			}
			transform.position = getLerpRelativeToPlayer(_position);
		}
	}

	private Vector3 getLerpRelativeToPlayer(Vector3 _position)
	{
		float distance = Vector3.Distance(_position, positionDefault);
		if(distance < distanceToPlayerForStartingMoving && distance > distanceToPlayerForFinishMoving)
		{
			// The object is pushed toward positionHidden only between 6 and 15 units: at 10 units
			// the fraction is (10 - 6) / 15 ≈ 0.27. Nearer or farther, it sits at positionDefault.
			float lerpValue = (distance - distanceToPlayerForFinishMoving)/distanceToPlayerForStartingMoving;
			return Vector3.Lerp(positionDefault, positionHidden, lerpValue);
		}
		else
		{
			return positionDefault;
		}
	}
}
