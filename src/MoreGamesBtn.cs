/*
 * Button handler: MG calls Show on the MoreGamesManager singleton instance.
 */
using UnityEngine;
using WelbeVel.Common;
using WelbeVel;

public class MoreGamesBtn : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	public void MG () {
		MoreGamesManager.Instance.Show();

	}

}
