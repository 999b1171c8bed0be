/*
 * Static ability pool shared across the game. cargaHabilidades keeps the full list for ID lookups
 * and copies the active abilities into an unused pool. getNextHabilidad draws from that pool at
 * random, with no repeats until the pool is reloaded. reset clears every list, so cargaHabilidades
 * must run after it before any draw.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public static class RepositoryHabilities{

	public static List<Habilidad> listaHabilidades = null;
	public static List<Habilidad> listaHabilidadesSinUsar;
	public static List<Habilidad> listaHabilidadesUsadas;
	public static GameObject prefabHabilidad;
	private static int iAux;

	public static GameObject modeloLibroConstruido(Habilidad hab)
	{
		GameObject go = UnityEngine.Object.Instantiate(prefabHabilidad) as GameObject;
		go.GetComponent<GiveHability>().habilidadEntrega = hab;
		return go;	
	}

	public static void cargaHabilidades(List<Habilidad> alHab)
	{
		listaHabilidades = alHab;
		listaHabilidadesSinUsar = alHab.FindAll(i=>i.active);
		listaHabilidadesUsadas  = new List<Habilidad>();
	}

	public static Habilidad getNextHabilidad()
	{
		Habilidad hab;
		hab = listaHabilidadesSinUsar[RandomLogic.next(0,listaHabilidadesSinUsar.Count)];
		listaHabilidadesSinUsar.Remove(hab);
		listaHabilidadesUsadas.Add(hab);
		return hab;
	}

	public static Habilidad completeData(Habilidad hab){
		// Returns the first entry in the full list with the same iiID, or null when none matches.
		Habilidad habOut = listaHabilidades.Find(h => h.iiID == hab.iiID);
		return habOut;
	}

	public static void reset()
	{
		iAux = 0;
		listaHabilidades = null;
		listaHabilidadesSinUsar = null;
		listaHabilidadesUsadas = null;
	}

}
