using UnityEngine;

/// <summary>
/// The plane's sounds: the engine, and the crash.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public AudioSource _engineSound;
	public AudioSource _crashSound;

	/// <summary>
	/// Stops the engine and, for a crash, plays the crash sound.
	/// </summary>
	public void Death(bool crash)
	{
		if (_engineSound != null)
		{
			_engineSound.Stop();
		}
		if (crash && _crashSound != null)
		{
			_crashSound.Play();
		}
	}
}
