/*
 * A component whose only method, Awake, is empty.
 */
using UnityEngine;

public class RestoreData : MonoBehaviour
{
    #region Ungin Methods
    private void Awake()
    {
    }
    #endregion 
}
