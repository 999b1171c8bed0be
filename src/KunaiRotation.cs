using UnityEngine;

// rotates a spinning game object in a way suitable for slow motion
public class KunaiRotation : MonoBehaviour {

public float xSpeed;
public float ySpeed;
public float zSpeed;

void Start () {

}

void Update () {
	// Speeds are degrees per second per axis. Time.deltaTime follows Time.timeScale, so slow
	// motion slows the spin by the same factor.
	transform.Rotate(xSpeed*Time.deltaTime, ySpeed*Time.deltaTime, zSpeed*Time.deltaTime);
}
}
