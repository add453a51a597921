/*
 * Only holds EN and RU screen references; Start and Update are empty.
 */
using UnityEngine;

[System.Serializable]
public class PCScreen : MonoBehaviour
{
	public GameObject PC_EN;
	public GameObject PC_RU;

	public void Start()
	{
	}

	public void Update()
	{
	}
}
