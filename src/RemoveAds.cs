/*
 * Sets its own GameObject active when the component wakes.
 */
using UnityEngine;
public class RemoveAds : MonoBehaviour
{
    private void Awake()
    {
        //激活视图层
        gameObject.SetActive(true);
    }
}
