/*
 * Increments the stored execution count once every time the component starts.
 */
using UnityEngine;

public class ExecutionCounter : MonoBehaviour {

	private void Start()
	{
		int count = PlayerPrefsHelper.GetExecutionCount();

		// When the count reaches int.MaxValue it wraps around, so the value saved is 2.
		if (count >= int.MaxValue)
		{
			count = 1;
		}

		count++;
		PlayerPrefsHelper.SetExecutionCount(count);
	}
}
