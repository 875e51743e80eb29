/*
 * Runs an action when the Escape key is released, which is also how Unity reports the Android back
 * button. Update polls for it each frame only while IsEnabled is set. With _automaticEnableDisable
 * on, enabling or disabling the component sets that flag to match. Subclasses replace the response
 * by overriding BackButtonPressed.
 */
using UnityEngine;
using UnityEngine.Events;

public class BackButtonHandler : MonoBehaviour
{
    //只有显示视图的时候，才有必要开启handler方法记录手机的命令控制方式
    [SerializeField]
    private bool _automaticEnableDisable;

    public bool IsEnabled;

    public UnityEvent DoThisWhenBackButtonPressed;


    public void SetEnabledState(bool isEnabled)
    {
        IsEnabled = isEnabled;
    }

    //virutal虚方法给子类重写修改
    protected virtual void BackButtonPressed()
    {
        DoThisWhenBackButtonPressed.Invoke();
    }
    private void OnEnable()
    {
        if (_automaticEnableDisable)
        {
            SetEnabledState(true);
        }
    }

    private void OnDisable()
    {
        if (_automaticEnableDisable)
        {
            SetEnabledState(false);
        }
    }

    private void Update()
    {
        if (!IsEnabled) return;

        //KeyUp抬起，resume返回
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            BackButtonPressed();
        }
    }
}
