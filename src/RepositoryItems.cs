/*
 * Static item pool. cargaItems copies the active entries into an unused list, and each getNextItem
 * call moves one random unused item to the used list, so no item repeats until the pool is
 * reloaded. modeloItemConstruido spawns the shared prefab carrying an item's sprite and data.
 * getItemAleatorioParecidoA draws an unused item that shares a weighted-random stat with a given
 * one, without changing either pool. cargaItems must follow reset before any draw.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public static class RepositoryItems{

	public static List<Item> listaItemsSinUsar;
	public static List<Item> listaItemsUsados;
	public static GameObject itemPrefab;
	
	public static GameObject modeloItemConstruido(Item _item)
	{
		GameObject go = UnityEngine.Object.Instantiate(itemPrefab) as GameObject;
		go.GetComponent<SpriteRenderer>().sprite = _item.spriteItem;
		go.GetComponent<GiveItem>().item = _item;
		return go;
	}
	
	public static void cargaItems(List<Item> alItem)
	{
		listaItemsSinUsar = alItem.FindAll(i => i.active);
		listaItemsUsados  = new List<Item>();
	}
	
	public static Item getNextItem()
	{
		Item _item;

		int aleatorio = RandomLogic.next(0,100);
		// The per-item step shrinks as more items are used: 0 used gives 100, 1 gives 50 and 3
		// gives 25. From 100 used on, Math.Max holds it at 1.
		int probabilidadPorItem= Math.Max(1, 100/(listaItemsUsados.Count+1));
		int nivel = aleatorio/probabilidadPorItem;

		_item = listaItemsSinUsar[RandomLogic.next(0,listaItemsSinUsar.Count)];
		listaItemsSinUsar.Remove(_item);
		listaItemsUsados.Add(_item);
		return _item;
	}

	private static Item getItemAleatorioParecidoA(Item _candidato){

		Atributo atributoItem = _candidato.Atributo;
		Item _item = new Item();

		int p_SaludMaxima = 0;

		int p_ataque = 0;
		int p_defensa = 0;
		int p_velocidad = 0;
		int p_destreza = 0;
		int p_suerte = 0;
		int probabilidadTotal = 0;

		// Each positive stat adds its weight to a running total and stores that total as its upper
		// bound. Health is first truncated and divided by 20, so health under 20 weighs 0 and is
		// never picked.
		if(atributoItem.fSaludMaxima > 0){
			probabilidadTotal += (int) atributoItem.fSaludMaxima / 20;
			p_SaludMaxima = probabilidadTotal;
		}

		if(atributoItem.getAtaque() > 0){
			probabilidadTotal += (int) atributoItem.getAtaque();
			p_ataque = probabilidadTotal;
		}

		if(atributoItem.getDefensa() > 0){
			probabilidadTotal += (int) atributoItem.getDefensa();
			p_defensa = probabilidadTotal;
		}

		if(atributoItem.getVelocidad() > 0){
			probabilidadTotal += (int) atributoItem.getVelocidad();
			p_velocidad = probabilidadTotal;
		}

		if(atributoItem.getDestreza() > 0){
			probabilidadTotal += (int) atributoItem.getDestreza();
			p_destreza = probabilidadTotal;
		}

		if(atributoItem.fSuerte > 0){
			probabilidadTotal += (int) atributoItem.fSuerte;
			p_suerte = probabilidadTotal;
		}


		// Example: health 100 and attack 3 give bounds 5 and 8. A roll under 5 takes health items,
		// and a roll of 5 or more but under 8 takes attack items. A total of 0 falls through to
		// the last branch, which takes every unused item.
		int aleatorio = RandomLogic.next(0, probabilidadTotal);

		List<Item> listaAux = new List<Item>();
		if(p_SaludMaxima > 0 && aleatorio < p_SaludMaxima){
			listaAux.AddRange(listaItemsSinUsar.FindAll(i => i.Atributo.fSaludMaxima > 0));
		} else if(p_ataque   > 0 && aleatorio < p_ataque  ){
			listaAux.AddRange(listaItemsSinUsar.FindAll(i => i.Atributo.getAtaque()   > 0));
		} else if(p_defensa  > 0 && aleatorio < p_defensa ){
			listaAux.AddRange(listaItemsSinUsar.FindAll(i => i.Atributo.getDefensa()  > 0));
		} else if(p_velocidad> 0 && aleatorio < p_velocidad){
			listaAux.AddRange(listaItemsSinUsar.FindAll(i => i.Atributo.getVelocidad()> 0));
		} else if(p_destreza > 0 && aleatorio < p_destreza){
			listaAux.AddRange(listaItemsSinUsar.FindAll(i => i.Atributo.getDestreza() > 0));
		} else if(p_suerte   > 0 && aleatorio < p_suerte  ){
			listaAux.AddRange(listaItemsSinUsar.FindAll(i => i.Atributo.fSuerte       > 0));
		} else{
			UnityEngine.Debug.Log("Error al encontrar un item adecuado, se añaden todos. Count: " + listaItemsUsados.Count);
			UnityEngine.Debug.Log("probabilidadTotal: " + probabilidadTotal);
			UnityEngine.Debug.Log("aleatorio: " + aleatorio);
			listaAux.AddRange(listaItemsSinUsar);

		}

		_item = listaAux[RandomLogic.next(0,listaAux.Count)];


		return _item;
	}

	public static void reset()
	{
		listaItemsUsados  = null;
		listaItemsSinUsar = null;
	}
}
