/*
 * On scene start, clears the static ability repository, hands it the prefab, then loads the
 * inspector-assigned ability list into it.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadRepositoryHabilities : MonoBehaviour {

	public List<Habilidad> listaHabilidades;
	public GameObject prefabHabilidad;

	// Use this for initialization
	void Start () {
		RepositoryHabilities.reset ();
		RepositoryHabilities.prefabHabilidad = prefabHabilidad;
		RepositoryHabilities.cargaHabilidades (listaHabilidades);
	}
	
	void Update () {
	
	}
}
