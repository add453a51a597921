using UnityEngine;

public class GunStation : MonoBehaviour {
	public bool Placed;
	public GameObject Gun;
	void Start () {
	}
	void Update () {
		
	
	}
	void OnTriggerStay (Collider other){
		if (other.tag == "Object"){
			Gun = other.gameObject;
			// A kinematic body (a gun in hand, or the one already snapped in) clears Placed, so the
			// next gun let go here snaps in.
			if (other.GetComponent<Rigidbody>()!=null && other.GetComponent<Rigidbody>().isKinematic == false){
				// The snap, sound and save run only once per placement; after that Placed holds
				// them off.
				if (Placed == false){
					other.transform.position = transform.position;
					other.transform.rotation = transform.rotation;
					GetComponent<AudioSource>().Play ();
					other.GetComponent<Rigidbody>().isKinematic = true;
					other.GetComponent<Gun>().ShowInfo = true;
					// The object needs both Gun and ObjectSaver, or this throws.
					other.GetComponent<ObjectSaver>().Save();
				}
				Placed = true;
			}
			else Placed = false;
		}
	}
	void OnTriggerExit (Collider other){
		// Gun is cleared only if something had been placed, and Placed itself is not reset here.
		if (Placed == true){
			if (other.tag == "Object") Gun = null;
		}
	}
}
