using UnityEngine;

/// <summary>
/// Marks a cargo crate, so drop zones know it when it enters.
/// </summary>
public class Cargo : MonoBehaviour
{
}
