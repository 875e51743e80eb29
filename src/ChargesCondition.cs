/*
 * Counts hits and misses. With the defaults of 3 charges and 2 objectives, the second hit reaches
 * the objectives and the second miss exceeds the one spare charge.
 */
using UnityEngine;

public class ChargesCondition : MonoBehaviour 
{
	private int _misses;
	private int _hits;
	public int _charges = 3;
	public int _objectives = 2;
	public GameObject[] _fires;

	public void OnHit()
	{
		_hits++;
		if (_hits >= _objectives)
		{
		}
	}

	public void OnMiss()
	{
		_misses++;
		if (_misses > _charges - _objectives)
		{
		}
	}
}
