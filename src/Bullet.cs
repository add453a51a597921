/*
 * On its first collision, spawns a spark at the first contact point, turned so the spark's up axis
 * follows the surface normal, then destroys the bullet.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
	public GameObject Spark;
	void Start () {
		
	}
	void Update () {
		
	}
	void OnCollisionEnter (Collision collision) {
		ContactPoint contact = collision.contacts[0];
		Quaternion rotation = Quaternion.FromToRotation (Vector3.up, contact.normal);
		Vector3 pos = contact.point;
		Instantiate (Spark, pos, rotation);
		Destroy (gameObject);
	}
}
