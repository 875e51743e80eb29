/*
 * Starts a cloud data fetch when its UI object is clicked and passes the result to two inspector
 * events. The object hides itself in Awake, so it must be activated elsewhere before it can be
 * clicked. Its handlers attach to static iCloudGameSaving events, so any load that finishes or
 * fails while this object exists raises its events, not only loads it started. OnDestroy detaches
 * the handlers so the static events stop calling a destroyed object.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using WelbeVel.iCloud;
//类继承了MonoBehaviour，实现了IPointerClickHandler接口
public class RestorePurchases : MonoBehaviour, IPointerClickHandler
{
    #region Public Fields
    public UnityEvent RestoreGameDataFromCloud;
    public UnityEvent FailedRestoreDataFromCloud;
    #endregion

    #region Ungin Methods
    //Awake第一个方法
    private void Awake()
    {
        gameObject.SetActive(false);
    }
    #endregion

    #region IPointerClickHandler implementation
    //实现单击方法
    public void OnPointerClick(PointerEventData eventData)
    {
        iCloudGameSaving.LoadData();
        //回复数据完成；先移除，连续点击也只订阅一次
        iCloudGameSaving.OnLoadedDataCompleted -= OnRestoreGameDataFromCloud;
        iCloudGameSaving.OnLoadedDataCompleted += OnRestoreGameDataFromCloud;
        //回复数据失败
        iCloudGameSaving.OnFaildLoadedData -= OnFailedRestoreDataFromCloud;
        iCloudGameSaving.OnFaildLoadedData += OnFailedRestoreDataFromCloud;
    }

    private void OnRestoreGameDataFromCloud()
    {
        //假如回复数据完过程中不为空那么，调用操作（函数指针执行）
        if (RestoreGameDataFromCloud != null)
        {
            RestoreGameDataFromCloud.Invoke();
        }
    }

    private void OnFailedRestoreDataFromCloud()
    {
        if (FailedRestoreDataFromCloud != null)
        {
            FailedRestoreDataFromCloud.Invoke();
        }
    }

    //场景卸载时移除静态事件的订阅
    private void OnDestroy()
    {
        iCloudGameSaving.OnLoadedDataCompleted -= OnRestoreGameDataFromCloud;
        iCloudGameSaving.OnFaildLoadedData -= OnFailedRestoreDataFromCloud;
    }
    #endregion
}
