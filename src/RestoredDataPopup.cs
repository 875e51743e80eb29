/*
 * Shows itself once after GameProgress.RestoreData has set the restoredData flag, and clears that
 * flag; otherwise it stays hidden.
 */
using UnityEngine;

public class RestoredDataPopup : MonoBehaviour
{
    private void Awake()
    {
        if(PlayerPrefs.GetInt("restoredData", 0) == 1)
        {
            gameObject.SetActive(true);
            PlayerPrefs.SetInt("restoredData", 0);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
