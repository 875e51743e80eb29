using UnityEngine.Events;
//继承 BackButtonHandler
public class BackButtonToggle : BackButtonHandler
{
    //事件驱动机管理，定义UnityEvent类的输出方法
    public UnityEvent DoThisWhenToggled;

    //标识变量
    private bool _isToggled = true;

    /// <summary>
    /// The base event fires on every press. DoThisWhenToggled fires only on every second press,
    /// starting with the second, because _isToggled starts true.
    /// </summary>
    protected override void BackButtonPressed()
    {
        //Call base before our custom change.
        base.BackButtonPressed();

        // Toggle stored value.
        _isToggled = !_isToggled;

        // Only call the toggled method if it's enabled.
        if (_isToggled)
        {
            DoThisWhenToggled.Invoke();
        }
    }
}
