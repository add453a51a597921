/*
 * Each physics step looks up the object tagged Player; when none is found, Player keeps its old
 * reference.
 */
using UnityEngine;

public class Drone : MonoBehaviour {
	public GameObject Player;
	public int MaxSpeed;
	void Start () {
		
	}
	void FixedUpdate () {
		if (GameObject.FindGameObjectWithTag("Player") != null) Player = GameObject.FindGameObjectWithTag("Player");
		if (Player != null){
			
		}
	}
}
