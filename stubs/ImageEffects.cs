// Stand-in for Unity's Standard Assets image effects and the glitch effect: behaviours whose state
// the screen shows; they draw nothing.
namespace UnityStandardAssets.ImageEffects
{
    public class MotionBlur : UnityEngine.Behaviour { }

    public class VignetteAndChromaticAberration : UnityEngine.Behaviour
    {
        public float intensity = 0.5f;
    }
}

namespace UnityStandardAssets.CinematicEffects { }

public class GlitchEffect : UnityEngine.Behaviour { }
