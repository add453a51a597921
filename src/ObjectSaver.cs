/*
 * Keeps a physics object's pose in PlayerPrefs under keys prefixed with its name. Start freezes
 * the body, registers the name once in a numbered list, restores any saved pose, sets Loaded and
 * then releases the body; after that each collision rewrites the pose.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ObjectSaver : MonoBehaviour
{
	
	public bool Loaded;
	
	public IEnumerator Start()
	{
	
		GetComponent<Rigidbody>().isKinematic = true;
	
		if(PlayerPrefs.GetInt(gameObject.name + "Save") == 0)
		{
			// With guns_all at 2, this writes gun_name2 as this name and raises guns_all to 3; the
			// Save flag stops later starts from adding it again.
			PlayerPrefs.SetString("gun_name" + PlayerPrefs.GetInt("guns_all"), gameObject.name);
			PlayerPrefs.SetInt("guns_all", PlayerPrefs.GetInt("guns_all") + 1);
			PlayerPrefs.SetInt(gameObject.name + "Save", 1);
		}
	
		yield return new WaitForSeconds(0.02f);
	
		// A saved x of exactly 0 counts as no save; y gets 1 added, so the object is placed above
		// its stored height.
		if(PlayerPrefs.GetFloat(gameObject.name + "x") != 0)
		{
			transform.position = new Vector3(PlayerPrefs.GetFloat(gameObject.name + "x"), PlayerPrefs.GetFloat(gameObject.name + "y") + 1, PlayerPrefs.GetFloat(gameObject.name + "z"));
			// A save made before w was stored keeps the current w.
			transform.rotation = new Quaternion(PlayerPrefs.GetFloat(gameObject.name + "rotx"), PlayerPrefs.GetFloat(gameObject.name + "roty"), PlayerPrefs.GetFloat(gameObject.name + "rotz"), PlayerPrefs.GetFloat(gameObject.name + "rotw", transform.rotation.w));
		
			yield return new WaitForSeconds(0.02f);
			Loaded = true;
		}
		else
		{
			yield return new WaitForSeconds(0.02f);
			Loaded = true;
		}
		
		yield return new WaitForSeconds(0.1f);
		GetComponent<Rigidbody>().isKinematic = false;
	}
	
	public void Update()
	{
		
	}
	
	public void OnCollisionEnter(Collision collision)
	{
		// Collisions while frozen or before Loaded are ignored, so the restore phase cannot
		// overwrite the stored pose.
		if(Loaded == true && !GetComponent<Rigidbody>().isKinematic)
			Save();
	}
	
	public void Save()
	{
		PlayerPrefs.SetFloat(gameObject.name + "x", transform.position.x);
		PlayerPrefs.SetFloat(gameObject.name + "y", transform.position.y);
		PlayerPrefs.SetFloat(gameObject.name + "z", transform.position.z);
		
		PlayerPrefs.SetFloat(gameObject.name + "rotx", transform.rotation.x);
		PlayerPrefs.SetFloat(gameObject.name + "roty", transform.rotation.y);
		PlayerPrefs.SetFloat(gameObject.name + "rotz", transform.rotation.z);
		PlayerPrefs.SetFloat(gameObject.name + "rotw", transform.rotation.w);
	}
}
