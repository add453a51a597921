/*
 * Each physics step turns four camera image effects on or off from saved settings. A saved 1 turns
 * an effect off, and any other value, including an unset 0, leaves it on.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class CameraSettings : MonoBehaviour {
	public ScreenSpaceAmbientOcclusion SSAO;
	public VignetteAndChromaticAberration Vignette;
	public CameraMotionBlur MotionBlur;
	public Bloom Bloom;
	void Start () {
	}
	void FixedUpdate () {
		SSAO.enabled = !(PlayerPrefs.GetInt("SSAO")==1);
		Vignette.enabled = !(PlayerPrefs.GetInt("Vignette")==1);
		MotionBlur.enabled = !(PlayerPrefs.GetInt("MotionBlur")==1);
		Bloom.enabled = !(PlayerPrefs.GetInt("Bloom")==1);
	}
}
