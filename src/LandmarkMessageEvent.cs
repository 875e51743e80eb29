using System;
using UnityEngine;

/// <summary>
/// A map mark added or removed by a mission: its key, what it marks and where.
/// </summary>
public class LandmarkMessageEvent : EventArgs
{
	public string MarkID;
	public MissionType Objective;
	public Vector3 Position;
}
