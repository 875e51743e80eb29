/*
 * Fades a full-screen Image by stepping its alpha each frame while the component is enabled.
 * StartFadeIn raises the alpha until the image is opaque and leaves it showing. StartFadeOut
 * lowers the alpha until the image is clear and then hides it. Either way, the component disables
 * itself when done so Update stops, and the Done flags let other code check for the end.
 * ShowAdvertisement requests an ad unless ads are disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

//主要用在UI类

public class ScreenFader : MonoBehaviour
{
    //加载界面image
    // *初始化设置显示的周期设置
    public float FadeSpeed = 0.1f;
    public Image Fader;         
    public bool StartWithFadeOut = true;

    public bool FadingIn;
    public bool FadingOut;
    public bool FadingInDone;
    public bool FadingOutDone;
    
    //声明一个颜色
    private Color FaderColor;     

    private void Start()
    {
        Fader.enabled = false;
        //视图层为false
        enabled = false;
        //获得Fader颜色
        FaderColor = Fader.color;
        //块透明度颜色设置为0 [0~1]
        FaderColor.a = 0f;
        // With StartWithFadeOut on, the scene opens covered at alpha 0.99 and fades out. Otherwise
        // the alpha stays 0 and the fader stays off.
        if (StartWithFadeOut == true)
        {
            //块颜色设置为1 [0~1]
            FaderColor.a = 0.99f;
            Fader.color = FaderColor;
            StartFadeOut();
        }
        Fader.color = FaderColor;
    }

    //渐现
    public void StartFadeIn()
    {
        //颜色参数赋值
        //  Fading的控制用在了update方法中
        FadingIn = true;
        FadingOut = false;
        FadingInDone = false;
        FadingOutDone = false;
        Fader.enabled = true;
        enabled = true;
        Fader.enabled = true;
    }

    //出现
    public void StartFadeOut()
    {
        //颜色参数赋值
        //假如像显示出现的，赋值Fading变量
        FadingIn = false;
        FadingOut = true;
        FadingInDone = false;
        FadingOutDone = false;
        Fader.enabled = true;
        enabled = true;
        Fader.enabled = true;
    }

    /// <summary>
    /// The step is per frame, not per second: at 0.1, an alpha of 0.99 reaches -0.01 after 10
    /// frames, so the fade time depends on the frame rate.
    /// </summary>
    private void Update()
    {
        //获得块颜色
        FaderColor = Fader.color;
        //假如想显示，那么就依次显示fade.a
        if (FadingIn == true) FaderColor.a += FadeSpeed;
        //假如想取消，那么就依次显示fade.a
        if (FadingOut == true) FaderColor.a -= FadeSpeed;
        //调用color修改方法
        Fader.color = FaderColor;

        // A fade-out that starts from an alpha already at 0 finishes on the first Update.
        if (FaderColor.a <= 0)
        {
            //动画结束，参数表明动画结束
            FadingOutDone = true;
            FadingIn = false;
            FadingOut = false;
            Fader.enabled = false;
            enabled = false;
            Fader.enabled = false;
        }
        if (FaderColor.a >= 1)
        {
            //动画显示完成
            FadingInDone = true;
            FadingIn = false;
            FadingOut = false;
            //动画结束，参数表明动画结束（场景切换）
            enabled = false;
        }           
    }

    /// <summary>
    /// No ad is requested if the int 1 is stored under the literal key checked here, or if
    /// PlayerPrefsHelper reports its own ads-disabled key present.
    /// </summary>
    public void ShowAdvertisement()
    {
        //检查是否ads被关闭
        if (PlayerPrefs.GetInt("_adsDiabledTag") != 1 && !PlayerPrefsHelper.AreAdsDisabled())
        {
            AdsHandler.Instance.LoadAd();

            // The analytics event is logged only when its instance exists.
            if (GoogleAnalyticsV4.instance != null)
            {
                GoogleAnalyticsV4.instance.LogEvent("Ads", "Interstitial", "Called", 1);
            }
        }
    }
}
