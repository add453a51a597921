/*
 * Remembers as Gun an object tagged Object whose trigger it rests in. When its body is dynamic, it
 * passes its type, number and spec to the gun's matching FixPoint and destroys itself, and it
 * forgets the gun beyond 5 units.
 */
using UnityEngine;

[System.Serializable]
public class Part : MonoBehaviour
{
	public float PartSpec;
	public string PartType;
	public int PartNumber;
	public GameObject Gun;

	public void Start()
	{
	}

	public void FixedUpdate()
	{
		if(Gun != null)
		{
			if(!GetComponent<Rigidbody>().isKinematic)
			{
				if(PartType != "Silencer")
					Gun.transform.FindChild(PartType).gameObject.GetComponent<FixPoint>().SavePart(PartType, PartNumber, PartSpec);
				else
					Gun.transform.FindChild("Front").GetComponent<FixPoint>().FixPart.transform.GetChild(0).transform.FindChild(PartType).gameObject.GetComponent<FixPoint>().SavePart(PartType, PartNumber, PartSpec);
				Destroy(gameObject);
			}

			if(Vector3.Distance(transform.position, Gun.transform.position) > 5)
				Gun = null;
		}
	}

	public void SetSpec(string parttype, int partnumber, float partspec)
	{
		PartSpec = partspec;
		PartType = parttype;
		PartNumber = partnumber;
	}

	public void OnTriggerStay(Collider other)
	{
		if(other.tag == "Object")
			Gun = other.gameObject;
	}
}
