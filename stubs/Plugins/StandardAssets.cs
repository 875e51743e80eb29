// Stand-in for the Standard Assets camera rig (AutoCam) and the flight-model plug-in (GAircraft): no motion of their own.
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    /// <summary>
    /// The camera rig that follows the plane; CameraTouch turns it off while the player drags.
    /// </summary>
    public class AutoCam : MonoBehaviour
    {
    }
}

/// <summary>
/// The flight model; ThrottleSlider sets its throttle input.
/// </summary>
public class GAircraft : MonoBehaviour
{
    public float inputThrottle_output;
}
