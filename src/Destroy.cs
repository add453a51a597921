/*
 * Destroys its game object Timer seconds after it starts, with Start running as a coroutine.
 */
using UnityEngine;
using System.Collections;

public class Destroy : MonoBehaviour {
	public float Timer;
	IEnumerator Start () {
		yield return new WaitForSeconds(Timer);
		Destroy(gameObject);
	}
	void Update () {
		
	}
}
