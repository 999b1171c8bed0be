/*
 * An item's name, attribute bonus, sprite and active flag, with the text that lists its bonuses.
 */
using UnityEngine;

[System.Serializable]
public class Item
{
	public string name;
	public Atributo Atributo;
	public Sprite spriteItem;
	public bool active;

	/// <summary>
	/// One line for each attribute the item raises, e.g. "+20 Salud".
	/// </summary>
	public string getPowerUpText()
	{
		string texto = "";
		texto += linea(Atributo.fSaludMaxima, "Salud");
		texto += linea(Atributo.getAtaque(), "Ataque");
		texto += linea(Atributo.getDefensa(), "Defensa");
		texto += linea(Atributo.getVelocidad(), "Velocidad");
		texto += linea(Atributo.getDestreza(), "Destreza");
		texto += linea(Atributo.fSuerte, "Suerte");
		// The last newline is cut; an item raising nothing gives the empty string. Speed is read
		// with its multiplier applied.
		return texto.TrimEnd('\n');
	}

	private string linea(float valor, string nombre)
	{
		return valor > 0 ? "+" + valor + " " + nombre + "\n" : "";
	}
}
