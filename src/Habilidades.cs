/*
 * The abilities an actor holds; each addition also calls UILogic.updateHabilidades.
 */
using UnityEngine;
using System.Collections.Generic;

public class Habilidades : MonoBehaviour
{
	public List<Habilidad> habilidades = new List<Habilidad>();

	public void addHability(Habilidad h)
	{
		habilidades.Add(h);
		UILogic.updateHabilidades();
	}
}
