using UnityEngine;

public class Atributos : MonoBehaviour
{
	public Atributo at = new Atributo();
	public bool inactiveFlag;
	public float poderMaximo = 100.0f;

	private float saludActual;
	private float poder;
	private bool muerto = false;

	void Awake()
	{
		saludActual = at.fSaludMaxima;
	}

	public float getSaludActual()
	{
		return saludActual;
	}

	/// <summary>
	/// At zero health the actor dies, once, however many times it is set.
	/// </summary>
	public void setSaludActual(float salud)
	{
		ActorSounds actorSounds = GetComponent<ActorSounds>();
		if (salud < saludActual && actorSounds != null)
		{
			actorSounds.recibeDano();
		}
		saludActual = salud;
		if (gameObject.CompareTag("Player"))
		{
			UILogic.updateHealth();
		}
		if (saludActual <= 0 && !muerto)
		{
			muerto = true;
			muere();
		}
	}

	public float getSaludMaxima()
	{
		return at.fSaludMaxima;
	}

	public float getAtaque()
	{
		return at.getAtaque();
	}

	public float getDefensa()
	{
		return at.getDefensa();
	}

	public float getDestreza()
	{
		return at.getDestreza();
	}

	public float getVelocidad()
	{
		return at.getVelocidad();
	}

	/// <summary>
	/// Negative values are damage. Health never rises above the maximum.
	/// </summary>
	public void addSalud(float salud)
	{
		setSaludActual(Mathf.Min(saludActual + salud, getSaludMaxima()));
	}

	public void addAtributes(Atributo a)
	{
		at.fSaludMaxima += a.fSaludMaxima;
		at.fSuerte += a.fSuerte;
		at.fAtaque += a.fAtaque;
		at.fDefensa += a.fDefensa;
		at.fVelocidad += a.fVelocidad;
		at.fDestreza += a.fDestreza;
		if (gameObject.CompareTag("Player"))
		{
			UILogic.updateHealth();
		}
	}

	public float getPoder()
	{
		return poder;
	}

	public void addPoder(float p)
	{
		poder = Mathf.Clamp(poder + p, 0.0f, poderMaximo);
		if (gameObject.CompareTag("Player"))
		{
			UILogic.blinkPower();
		}
	}

	/// <summary>
	/// The object lasts as long as its death clip, so the sound is heard in full.
	/// </summary>
	private void muere()
	{
		ActorSounds actorSounds = GetComponent<ActorSounds>();
		if (actorSounds != null)
		{
			actorSounds.muere();
			if (actorSounds.audiosourceMuerte != null && actorSounds.audiosourceMuerte.clip != null)
			{
				Destroy(gameObject, actorSounds.audiosourceMuerte.clip.length);
				return;
			}
		}
		Destroy(gameObject);
	}
}
