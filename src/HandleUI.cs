/*
 * Each bar update looks up the object named "player" and shows its value as a fraction of the
 * maximum. UILogic is reset in Awake, and Start sets the health bar once. A power change flashes
 * the bar's Image in the error or blink colour for 0.2 seconds. A popup hides itself after
 * Config.secondsInfoPopup unless a newer one was shown meanwhile.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// The HUD of a level: the player's health and power bars, its ability slots and the info popup.
/// </summary>
public class HandleUI : MonoBehaviour
{
	public UIProgressBar barraSalud;
	public UIProgressBar barraPoder;
	public Image imagenBarraPoder;
	public Color colorPoder = Color.white;
	public Color colorBlink = Color.yellow;
	public Color colorError = Color.red;
	private float tiempoBlink = 0.2f;

	public NewUI_SpellDatabase spellDatabase;
	public RnMUI_SpellSlot[] slotsHabilidades;

	public GameObject popupInfo;
	public Text textoTitulo;
	public Text textoDescripcion;
	public Image imagenPopup;

	// Each popup gets a number; only the newest one's timer hides it.
	private int iPopup = 0;

	void Awake()
	{
		UILogic.resetHandle();
	}

	void Start()
	{
		updateHealth();
	}

	public void updateHealth()
	{
		Atributos atrib = GameObject.Find("player").GetComponent<Atributos>();
		// E.g. 30 health of 100 gives 0.3.
		barraSalud.value = atrib.getSaludActual() / atrib.getSaludMaxima();
	}

	public void blinkPower(bool error)
	{
		Atributos atrib = GameObject.Find("player").GetComponent<Atributos>();
		barraPoder.value = atrib.getPoder() / atrib.poderMaximo;
		StartCoroutine(blink(error ? colorError : colorBlink));
	}

	IEnumerator blink(Color color)
	{
		imagenBarraPoder.color = color;
		yield return new WaitForSeconds(tiempoBlink);
		imagenBarraPoder.color = colorPoder;
	}

	public void asignHabilidades()
	{
		Habilidades habs = GameObject.Find("player").GetComponent<Habilidades>();
		// Fills slots in the order of the player's abilities and stops when either runs out;
		// abilities past the slot count get no slot.
		for (int i = 0; i < habs.habilidades.Count && i < slotsHabilidades.Length; i++)
		{
			slotsHabilidades[i].Assign(spellDatabase.GetByID(habs.habilidades[i].iiID));
		}
	}

	public void showPopupInfo(string title, string desc, Sprite sprite)
	{
		textoTitulo.text = title;
		textoDescripcion.text = desc;
		imagenPopup.sprite = sprite;
		popupInfo.SetActive(true);
		iPopup++;
		StartCoroutine(ocultaPopup(iPopup));
	}

	IEnumerator ocultaPopup(int numero)
	{
		yield return new WaitForSeconds(Config.secondsInfoPopup);
		// A popup shown during the wait raised iPopup, so this older timer leaves it up.
		if (numero == iPopup)
		{
			hidePopupInfo();
		}
	}

	public void hidePopupInfo()
	{
		popupInfo.SetActive(false);
	}
}
