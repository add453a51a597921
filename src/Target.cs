/*
 * Finds the object named "Score" after a short delay, then reports points for each hit by a
 * "Bullet"-tagged collider.
 */
using System.Collections;
using System;
using UnityEngine;


[Serializable]
public class Target : MonoBehaviour
{
	public GameObject ScoreObject;
	public float Multiply;
	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(0.1f);
		ScoreObject = GameObject.Find("Score");
	}

	public virtual void FixedUpdate()
	{
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		if (collision.collider.tag == "Bullet")
		{
			// Multiply 2 at impact speed 50 gives 5×2×1.5 = 15 points.
			ScoreObject.GetComponent<Score>().SetScore((int) (5*Multiply*(1 + collision.relativeVelocity.magnitude/100)));
		}
	}
}
