/*
 * Checks that the flight controls change the Aircraft, the GAircraft throttle, the landing-gear
 * light and the AutoCam. Each test builds its objects inside Scene and runs a frame so they start.
 * It then feeds pointer events, tilt, slider or toggle values and reads the result after set
 * stretches of time.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using Xunit;
using static Scenes;

/// <summary>Flight controls.</summary>
public class ControlsTests : World
{
    // Wires a private serialized field, as a scene file does.
    internal static void Set<T>(T target, string field, object value) =>
        typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>
    /// Only position is set and delta keeps its default, so the camera test builds its own event to
    /// give a drag delta.
    /// </summary>
    private static PointerEventData At(float x, float y) => new PointerEventData { position = new Vector2(x, y) };

    [Fact]
    public void JoystickSteersUpToItsEdgeAndCentresOnRelease()
    {
        Aircraft plane = null;
        Joystick stick = null;
        Scene(() =>
        {
            plane = Make<Aircraft>("Player");
            GameObject pad = new GameObject("Joystick", typeof(RectTransform));
            ((RectTransform)pad.transform).sizeDelta = new Vector2(200f, 300f);
            stick = pad.AddComponent<Joystick>();
            stick._aircraft = plane;
        });
        Host.RunFrame();
        stick.OnBeginDrag(At(500f, 500f));
        // A drag of 50 right and 100 down from the press gives rudder 0.75 and elevator 1; release
        // gives 0.5, so 0.5 is each axis's centre and dragging down raises the elevator.
        stick.OnDrag(At(550f, 400f));
        Assert.Equal((0.75f, 1f), (plane.Rudder, plane.Elevator));
        // This point lies far past the pad on both axes, and both values stop at 0 rather than
        // going below it.
        stick.OnDrag(At(200f, 900f));
        Assert.Equal((0f, 0f), (plane.Rudder, plane.Elevator));
        stick.OnEndDrag();
        Assert.Equal((0.5f, 0.5f), (plane.Rudder, plane.Elevator));
    }

    [Fact]
    public void TiltEasesTheSurfacesFromThePoseAtStart()
    {
        // This tilt is in place when the scene's first frame runs, so it is the starting pose the
        // controls measure from.
        Host.Tilt(new Vector3(0f, -1f, 0f));
        Aircraft plane = null;
        Scene(() => plane = Make<Aircraft>("Player").gameObject.AddComponent<TiltControls>().GetComponent<Aircraft>());
        Host.RunFrame();
        Host.Tilt(new Vector3(0.5f, -0.866f, -0.5f));
        Host.RunFrame();
        // One frame after the new tilt, the ailerons are only part of the way to 0.75; a second
        // later both values match their targets to two decimals.
        Assert.InRange(plane.Ailerons, 0.51f, 0.7f);
        Host.Run(1f);
        Assert.Equal(0.75f, plane.Ailerons, 2);
        Assert.Equal(0.25f, plane.Elevator, 2);
    }

    [Fact]
    public void ThrottleAndGearWhoseLightBlinksOnlyInTheAir()
    {
        Aircraft plane = null;
        Slider throttle = null;
        Toggle gear = null;
        GameObject light = null;
        Scene(() =>
        {
            plane = Make<Aircraft>("Player");
            throttle = Make<Slider>("Throttle");
            ThrottleSlider input = throttle.gameObject.AddComponent<ThrottleSlider>();
            input.aircraft = plane.gameObject.AddComponent<GAircraft>();
            // The listener is wired by hand, so setting throttle.value reaches GAircraft at once,
            // with no frame run.
            throttle.onValueChanged.AddListener(input.OnValueChanged);
            gear = Make<Toggle>("Gear");
            // This is set before the toggle's listener is added, so this first change calls no
            // gear code.
            gear.isOn = true;
            light = Make<Transform>("Highlight", gear).gameObject;
            LandingGearsToggle toggle = gear.gameObject.AddComponent<LandingGearsToggle>();
            Set(toggle, "_aircraft", plane);
            Set(toggle, "_highlight", light);
            gear.onValueChanged.AddListener(toggle.ToggleLandingGears);
        });
        throttle.value = 0.8f;
        Assert.Equal(0.8f, plane.GetComponent<GAircraft>().inputThrottle_output);
        Host.Run(2.3f);
        Assert.True(light.activeSelf);
        Host.Run(0.45f);
        Assert.False(light.activeSelf);
        // The collision counts as touching down: one frame later the light is lit again.
        plane.SendMessage("OnCollisionEnter");
        Host.RunFrame();
        Assert.True(light.activeSelf);

        // Raising the gear acts inside the setter, without a frame: the gear goes to 0 and the
        // light goes off.
        gear.isOn = false;
        Assert.Equal((0f, false), (plane.LandingGears, light.activeSelf));
    }

    [Fact]
    public void DragTurnsTheCameraUntilASecondAfterRelease()
    {
        AutoCam cam = null;
        CameraTouch touch = null;
        Scene(() =>
        {
            cam = Make<AutoCam>("CameraRig");
            touch = Make<CameraTouch>("Touch");
            touch.CamTarget = cam;
        });
        Host.RunFrame();
        touch.OnPointerDown(At(0f, 0f));
        touch.OnDrag(new PointerEventData { delta = new Vector2(10f, 0f) });
        Host.RunFrame();
        Host.RunFrame();
        Assert.Equal((false, 5f), (cam.enabled, cam.transform.rotation.eulerAngles.y));

        touch.OnPointerUp(At(0f, 0f));
        Host.Run(0.5f);
        // A tap half a second after release restarts the one-second wait. At 0.9 seconds after the
        // tap (1.4 seconds after the first release) the camera is still off, and at 1.1 seconds it
        // is back on.
        touch.OnPointerDown(At(0f, 0f));
        touch.OnPointerUp(At(0f, 0f));
        Host.Run(0.9f);
        Assert.False(cam.enabled);
        Host.Run(0.2f);
        Assert.True(cam.enabled);
    }
}
