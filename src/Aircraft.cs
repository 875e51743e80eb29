using UnityEngine;

/// <summary>
/// The player's plane: the inputs the flight controls set, each 0..1 with 0.5 neutral, and whether
/// it has crashed or is on the ground.
/// </summary>
public class Aircraft : MonoBehaviour
{
	public float Rudder = 0.5f;
	public float Elevator = 0.5f;
	public float Ailerons = 0.5f;
	public float LandingGears = 1f;	// 1 down, 0 up

	public bool IsCrashed { get; set; }

	/// <summary>
	/// True while the plane touches the ground, kept from the collision messages.
	/// </summary>
	public bool IsGrounded { get; private set; }

	private void OnCollisionEnter()
	{
		IsGrounded = true;
	}

	private void OnCollisionExit()
	{
		IsGrounded = false;
	}
}
