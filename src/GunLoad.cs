/*
 * Spawns a copy of the gun body at this transform, removes its ObjectSaver component and names it
 * after the saved current gun.
 */
using UnityEngine;

public class GunLoad : MonoBehaviour {
	public GameObject GunBody;
	void Start () {
		GameObject NGUN = Instantiate (GunBody, transform.position, transform.rotation) as GameObject;
		Destroy (NGUN.GetComponent<ObjectSaver>());
		NGUN.name = PlayerPrefs.GetString("gun_now");
	}
	void Update () {
	}
}
