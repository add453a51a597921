/*
 * Animates a delivered box: while Opened, the Left and Right lids swing toward 20 and 340 degrees
 * and the cutter rises and then hides, and otherwise the lids ease back to 180. PC.BuyNow
 * instantiates the box and calls SpawnPart to reveal the bought part, and Open starts the opening
 * only once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class InBox : MonoBehaviour
{
	public GameObject cutter;
	public GameObject Left;
	public GameObject Right;
	
	public bool Opened;

	public GameObject[] Parts;

	public void Start()
	{
	}
	
	public void FixedUpdate()
	{
		if(Opened)
		{
        	// Each step closes 6% of the remaining gap, so a lid at 180 moves to 180 + (20 - 180)
        	// * 0.06 = 170.4 and only approaches 20.
        	float y = Mathf.Lerp(Left.transform.localEulerAngles.y, 20, 0.06f);
        	Vector3 euler = Left.transform.localEulerAngles; euler.y = y; Left.transform.localEulerAngles = euler;
			
        	y = Mathf.Lerp(Right.transform.localEulerAngles.y, 340, 0.06f);
        	euler = Right.transform.localEulerAngles; euler.y = y; Right.transform.localEulerAngles = euler;
			
			y = Mathf.Lerp(cutter.transform.localPosition.y, 25, 0.09f);
        	Vector3 pos = cutter.transform.localPosition; pos.y = y; cutter.transform.localPosition = pos;
			// Lerp never quite reaches 25, so the cutter is hidden once it is within half a unit
			// of it.
			if(cutter.transform.localPosition.y >= 24.5f)
				cutter.SetActive(false);
		}
		else
		{
			float y = Mathf.Lerp(Left.transform.localEulerAngles.y, 180, 0.06f);
        	Vector3 euler = Left.transform.localEulerAngles; euler.y = y; Left.transform.localEulerAngles = euler;
			
        	y = Mathf.Lerp(Right.transform.localEulerAngles.y, 180, 0.06f);
        	euler = Right.transform.localEulerAngles; euler.y = y; Right.transform.localEulerAngles = euler;
			
			cutter.SetActive(false);
		}
		
		for(int i = 0; i < Parts.Length; i++)
		{
			// An active part whose body is kinematic is detached from the box, and the box
			// destroys itself five seconds later.
			if(Parts[i].activeSelf == true && Parts[i].GetComponent<Rigidbody>().isKinematic == true)
			{
				Parts[i].transform.parent = null;
				StartCoroutine(Destroy());
			}
		}
	}
	
	public IEnumerator Destroy()
	{
		yield return new WaitForSeconds(5);
		Destroy(gameObject);
	}
	
	public void Open()
	{
		if(Opened == false)
		{
			Opened = true;
			cutter.SetActive(true);
		}
	}
	
	public void SpawnPart(string parttype, int partnumber, float partspec)
	{
		for (int i = 0; i < Parts.Length; i++)
		{
			// Names join type and number, so type Front with number 3 matches a part named Front3,
			// and every match is shown.
			if(Parts[i].name == parttype + partnumber)
			{
				Parts[i].SetActive(true);
				Parts[i].GetComponent<Part>().SetSpec(parttype, partnumber, partspec);
			}
		}
	}
}
