/*
 * Shows the first child of this object while the object tagged MainCamera is closer than 8 units,
 * and hides it otherwise; the distance is checked every physics step.
 */
using UnityEngine;

public class Active_Deactive : MonoBehaviour {
	public GameObject Player;
	void Start () {
		Player = GameObject.FindGameObjectWithTag("MainCamera");
	}
	void FixedUpdate () {
		if (Vector3.Distance(transform.position, Player.transform.position) < 8){
			transform.GetChild(0).gameObject.SetActive(true);
		}
		else{
			transform.GetChild(0).gameObject.SetActive(false);
		}
	}
}
