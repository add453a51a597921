/*
 * Turns this object toward the object tagged MainCamera every physics step, keeping the last one
 * found.
 */
using UnityEngine;

[System.Serializable]
public class LookAtPlayer : MonoBehaviour
{
	public GameObject Player;

	public void Start()
	{
	}

	public void FixedUpdate()
	{
		if(GameObject.FindGameObjectWithTag("MainCamera") != null)
			Player = GameObject.FindGameObjectWithTag("MainCamera");
			
		if(Player != null)
			transform.LookAt(Player.transform);
	}
}
