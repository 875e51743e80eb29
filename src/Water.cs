/*
 * Gives itself an instant downward speed of 10 units per second, enables its collider after 1
 * second and destroys itself 10 seconds after that. Disabling the object stops this sequence.
 */
using System.Collections;
using UnityEngine;

public class Water : MonoBehaviour
{
	private void Start()
	{
		StartCoroutine("DelayedDrop");
	}

	private IEnumerator DelayedDrop()
	{
		GetComponent<Rigidbody>().AddForce(new Vector3(0f, -10f, 0f), ForceMode.VelocityChange);
		yield return new WaitForSeconds(1f);
		GetComponent<Collider>().enabled = true;
		yield return new WaitForSeconds(10f);
		Destroy(gameObject);
	}

	private void OnDisable()
	{
		StopCoroutine("DelayedDrop");
	}
}
