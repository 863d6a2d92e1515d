// Stand-in for the engine's standard-asset scripts (BloomAndLensFlares, GlobalFog, SunShafts image effects
// and ThirdPersonController): they keep their settings and draw nothing.

public class BloomAndLensFlares : UnityEngine.MonoBehaviour
{
	public float bloomIntensity = 1f;
}

public class GlobalFog : UnityEngine.MonoBehaviour
{
	public float height = 0f;
}

public class SunShafts : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform sunTransform;
}

public class ThirdPersonController : UnityEngine.MonoBehaviour
{
}
