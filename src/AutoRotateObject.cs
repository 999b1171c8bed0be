/*
 * Loops the idle1 animation and spins the object about its up axis at 60 degrees per second, and a
 * click pauses or resumes the spin.
 */
using UnityEngine;

public class AutoRotateObject : MonoBehaviour {

	bool rotating;
	public int dir =1;
	float speed=50;
	void Start () {
		GetComponent<Animation>().GetClip("idle1").wrapMode = WrapMode.Loop;
		GetComponent<Animation>().Play("idle1");
		speed = speed + Random.Range(-10f,10f);
		rotating = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(rotating){
			transform.Rotate(Vector3.up*60 * Time.deltaTime * dir);
		}
	}	
	void OnMouseDown(){
		rotating = !rotating;
		// Each resume reverses the spin direction.
		if(rotating)dir = (dir < 0)?1:-1;
	}
}
