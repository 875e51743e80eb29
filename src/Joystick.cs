/*
 * Turns drags on a UI panel into rudder and elevator values from 0 to 1, where 0.5 is neutral.
 * Each drag is measured from where it began.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour
{
	public Aircraft _aircraft;
	private Vector2 _center = Vector2.zero;
	private float _maxDistance;

	private void Start()
	{
		if (_aircraft == null)
		{
			Debug.LogError("No aircraft.");
			enabled = false;
			return;
		}

		Vector3[] corners = new Vector3[4];
		GetComponent<RectTransform>().GetWorldCorners(corners);

		Vector2 size = Vector2.zero;
		size.x = Mathf.Abs(corners[0].x - corners[2].x);
		size.y = Mathf.Abs(corners[0].y - corners[1].y);
		// GetWorldCorners lists bottom-left, top-left, top-right, bottom-right, so these are width
		// and height; a 200 by 300 panel gives a reach of 100.
		_maxDistance = Mathf.Min(size.x, size.y);
		_maxDistance *= 0.5f;
	}

	public void OnBeginDrag(BaseEventData data)
	{
		_center = ((PointerEventData)data).position;
	}

	public void OnDrag(BaseEventData data)
	{
		Vector2 delta = ((PointerEventData)data).position - _center;
		_aircraft.Rudder = Mathf.InverseLerp(-_maxDistance, _maxDistance, delta.x);
		// The bounds are swapped, so dragging up lowers Elevator. A 50 unit upward drag with reach
		// 100 gives 0.25.
		_aircraft.Elevator = Mathf.InverseLerp(_maxDistance, -_maxDistance, delta.y);
	}

	public void OnEndDrag()
	{
		_aircraft.Rudder = 0.5f;
		_aircraft.Elevator = 0.5f;
	}
}
