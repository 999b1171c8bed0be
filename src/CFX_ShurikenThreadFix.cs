/*
 * On each enable, turns off emission for all child particle systems, then one frame later turns it
 * back on and restarts them along with their children.
 */
using UnityEngine;
using System.Collections;

public class CFX_ShurikenThreadFix : MonoBehaviour {
	
	ParticleSystem[] systems;
	void  OnEnable (){
		systems = GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem ps in systems){
			ps.enableEmission = false;
		}
		StartCoroutine("WaitFrame");
	}
	IEnumerator WaitFrame(){
		yield return null;
		foreach(ParticleSystem ps in systems){
			ps.enableEmission = true;
			ps.Play(true);
		}
		yield break;
	}
}
