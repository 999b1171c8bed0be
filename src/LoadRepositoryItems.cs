/*
 * On scene start, clears the static item repository, fills it from the inspector list and sets its
 * prefab.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadRepositoryItems : MonoBehaviour {

	public List<Item> listaItems;
	public GameObject itemPrefab;

	// Use this for initialization
	void Start () {
		RepositoryItems.reset ();
		RepositoryItems.cargaItems (listaItems);
		RepositoryItems.itemPrefab = itemPrefab;
	}
}
