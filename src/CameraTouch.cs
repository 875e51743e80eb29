/*
 * Lets a finger drag turn a camera rig. While a pointer is down, the AutoCam follow script is
 * disabled. OnDrag stores a scaled screen delta, and FixedUpdate applies it once as yaw and pitch
 * to the AutoCam transform, then clears it. Releasing the pointer schedules AutoCam to turn back
 * on after one second, and a new press kills that pending call.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandardAssets.Cameras;

public class CameraTouch : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
    #region Public Fields
    public float _maxDisplacement;

    public AutoCam CamTarget;
    public float drag = 50.0f;
    public float multiplier = 10.0f;
    #endregion

    #region Private Fields
    private const float _maxDisplacementFactor = 0.5f;
    public const float _maxAngle = 179.0f;

    private const float _turnSpeed = 360.0f;

    private Vector2 origin = new Vector2();
    private bool isDragging;

    private Vector2 force;
    private Quaternion rotation = Quaternion.identity;
    private Vector2 delta;
    private float AngleXdrag;
    public float XdragMultiplier = 0.3f;
    private Quaternion _initialRot = Quaternion.identity;
    private Tween tween;
    #endregion

    #region Unity Methods
    private void Awake()
    {

    }

    private void FixedUpdate()
    {
        if (isDragging == false)
        {
            return;
        }

        //俯仰y
        var vY = -delta.y;
        var deltaQ = Quaternion.Euler(vY, 0, 0);
        var dot = Vector3.Dot(CamTarget.transform.rotation * Vector3.up, deltaQ * Vector3.up);

        // Pitch is kept only when the dot product of the target's up axis and the pitch-rotated
        // world up exceeds 0.5, which means they are less than 60 degrees apart; otherwise only
        // yaw is applied.
        vY = dot > _maxDisplacementFactor ? vY : 0;

        // Multiplying on the right turns the target about its own local axes.
        CamTarget.transform.rotation *= Quaternion.Inverse(
            Quaternion.Euler(vY, -delta.x, 0));
        // Used once, so a finger held still stops turning the camera.
        delta = Vector2.zero;
    }
    #endregion

    #region PointerHandlers Methods
    //滑动屏幕
    public void OnDrag(PointerEventData eventData)
    {
        // With a delta of (20, 0), a deltaTime of 0.02 and a multiplier of 10, the stored delta is
        // (4, 0), which turns the target 4 degrees of yaw at the next FixedUpdate.
        delta = eventData.delta * Time.deltaTime * multiplier;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isDragging = true;
        CamTarget.enabled = false;
        tween.Kill(false);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isDragging = false;
        AngleXdrag = 0.0f;
        tween = DOVirtual.DelayedCall(1.0f, () =>
        {

            CamTarget.enabled = true;
        });
    }
    #endregion

    #region Public Methods
    public Quaternion GetRotation()
    {
        // Each call removes the fraction drag * deltaTime of force, so a drag of 50 and a
        // deltaTime of 0.01 halve it. The remaining x is subtracted from the previous yaw.
        force -= force * (drag * Time.deltaTime);
        rotation = Quaternion.Euler(0, -force.x + rotation.eulerAngles.y, 0);

        return rotation;
    }
    #endregion
}
