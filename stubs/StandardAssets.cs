// Stand-in for Unity's Standard Assets: the camera's image effects and the first-person controller,
// renderer and controller parts that are here only components to turn on and off.
namespace UnityStandardAssets.ImageEffects
{
	public class ScreenSpaceAmbientOcclusion : UnityEngine.MonoBehaviour { }
	public class VignetteAndChromaticAberration : UnityEngine.MonoBehaviour { }
	public class CameraMotionBlur : UnityEngine.MonoBehaviour { }
	public class Bloom : UnityEngine.MonoBehaviour { }
	public class BlurOptimized : UnityEngine.MonoBehaviour { }
}

namespace UnityStandardAssets.Characters.FirstPerson
{
	public class FirstPersonController : UnityEngine.MonoBehaviour { }
}
