/*
 * Builds small scenes with Scenes.Make and checks UI scripts one at a time: shop labels, saved
 * mute and volume settings applied again in a later scene, back-button handling, panel
 * transitions, timed animations and the screen fader. Settings fills the audio fields inside a
 * scene build, and the audio tests read them afterwards. ControlsTests.Set writes private
 * serialized fields that the scripts read when they start.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scenes;

/// <summary>Shop, audio, back button, UI helpers.</summary>
public class UiTests : World
{
    /// <summary>
    /// Filled by Settings and read only by the audio tests.
    /// </summary>
    private AudioSource _music, _sound;
    private MuteButton _musicMute, _soundMute;
    private Slider _musicSlider, _soundSlider;

    // The menu's audio settings.
    private void Settings()
    {
        (_music, _sound) = (Make<AudioSource>("Music"), Make<AudioSource>("Sound"));
        (_musicMute, _soundMute) = (Mute(_music, null), Mute(_sound, _sound.gameObject));
        (_musicSlider, _soundSlider) = (Volume("Music slider", _music), Volume("Sound slider", _sound));
    }

    /// <summary>
    /// The sound mute gets its source's object, so muting deactivates that object; the music mute
    /// gets null. The "Muted" image starts inactive.
    /// </summary>
    private static MuteButton Mute(AudioSource source, GameObject sourceObject)
    {
        MuteButton mute = Make<MuteButton>(source.name + " mute");
        (mute._audioSouce, mute._audioSouceObject, mute._muteImage) = (source, sourceObject, Make<Transform>("Muted", mute, false).gameObject);
        mute.gameObject.AddComponent<Button>().onClick.AddListener(mute.OnClick);
        return mute;
    }

    private static Slider Volume(string name, AudioSource source)
    {
        Slider slider = Make<Slider>(name);
        VolumeSlider volume = slider.gameObject.AddComponent<VolumeSlider>();
        volume._audioSource = source;
        slider.onValueChanged.AddListener(volume.OnValueChanged);
        return slider;
    }

    /// <summary>
    /// The frame after the key release lets Update see it.
    /// </summary>
    private static void Escape() { Host.KeyUp(KeyCode.Escape); Host.RunFrame(); }

    private static List<string> Log(BaseAnimation a)
    {
        List<string> log = new List<string>();
        a.OnStarted.AddListener(() => log.Add("start"));
        a.OnCompleted.AddListener(() => log.Add("end"));
        a.OnRestart.AddListener(() => log.Add("restart"));
        return log;
    }

    [Fact]
    public void ShopShowsPacksInAnyLocaleAndClosesTheGoldNote()
    {
        // In German formatting the labels still read "5,000" and "$0.99", so the shop's text does
        // not follow the current culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE"); // AsyncLocal: ends with the test
        ShopScreen shop = null;
        Text[] t = null;
        Scene(() =>
        {
            shop = Make<ShopScreen>("Shop");
            shop._IAPManager = Make<IAPManager>("IAP");
            t = Enumerable.Range(0, 6).Select(i => Make<Text>("Pack " + i, shop)).ToArray();
            (shop._smallGoldLabel, shop._mediumGoldLabel, shop._bigGoldLabel, shop._smallMoneyLabel, shop._mediumMoneyLabel, shop._bigMoneyLabel)
                = (t[0], t[1], t[2], t[3], t[4], t[5]);
            shop._notEnoughGold = Make<Transform>("Not enough gold", shop).gameObject;
        });
        Host.RunFrame();
        Assert.Equal(new[] { "5,000", "15,000", "50,000", "$0.99", "$2.99", "$7.99" }, t.Select(l => l.text));
        // Hiding the shop also hides the not-enough-gold note.
        shop.gameObject.SetActive(false);
        Assert.False(shop._notEnoughGold.activeSelf);
    }

    [Fact]
    public void AudioSettingsAreSavedAndTheLevelStartsWithThem()
    {
        // With no saved settings, an AudioInitializer starts at volume 1.
        Scene(() => Make<AudioInitializer>("Sound"));
        Host.RunFrame();
        Assert.Equal(1f, Find<AudioSource>().volume);
        Scene(Settings);
        Host.RunFrame();
        // Saves a sound mute, music volume 0.6 and sound volume 0.3 for the next scene to read.
        Click(_soundMute);
        _musicSlider.value = 0.6f;
        _soundSlider.value = 0.3f;

        AudioSource[] audio = null;
        GameObject[] muted = null;
        Slider[] sliders = null;
        Host.AddScene("Level", () =>
        {
            AudioInitializer music = Make<AudioInitializer>("Music");
            // Only the first initializer is flagged as music, so it reads the music settings.
            ControlsTests.Set(music, "_isMusic", true);
            audio = new[] { music, Make<AudioInitializer>("Sound") }.Select(a => a.GetComponent<AudioSource>()).ToArray();
            muted = audio.Select(s =>
            {
                MuteLoad load = Make<MuteLoad>(s.name + " mute");
                (load._audioSouce, load._audioSouceObject) = (s, s.gameObject);
                return load._muteImage = Make<Transform>("Muted", load, false).gameObject;
            }).ToArray();
            sliders = new[] { "Music slider", "Sound slider" }.Select(n => Make<VolumeLoad>(n).gameObject.AddComponent<Slider>()).ToArray();
        });
        Host.LoadScene("Level");
        Host.RunFrame();
        Assert.Equal(new[] { 0.6f, 0.3f }, sliders.Select(s => s.value));
        // The music stays unmuted at 0.6, while the sound is muted at 0.3 with its Muted image
        // shown.
        Assert.Equal(new[] { false, true }, muted.Select(m => m.activeSelf));
        Assert.Equal((false, 0.6f, true, 0.3f), (audio[0].mute, audio[0].volume, audio[1].mute, audio[1].volume));
    }

    [Fact]
    public void MenuRestoresOwnVolumesAndAClickUndoesASavedMute()
    {
        // Both channels are saved as muted.
        PlayerPrefs.SetInt("SoundBool", 1);
        PlayerPrefs.SetInt("MusicBool", 1);
        PlayerPrefs.SetFloat("Music", 0.6f);
        PlayerPrefs.SetFloat("Sound", 0.3f);
        Scene(Settings);
        Host.RunFrame();
        // The volumes are restored, and the sound's object is inactive because its mute switches
        // the object itself.
        Assert.Equal((0.6f, 0.3f, false), (_music.volume, _sound.volume, _sound.gameObject.activeSelf));
        Click(_soundMute);
        // The click unmutes the sound only: its object comes back, its image hides and SoundBool
        // becomes 0, while MusicBool stays 1.
        Assert.Equal((true, false, 0, 1), (_sound.gameObject.activeSelf, _soundMute._muteImage.activeSelf, PlayerPrefs.GetInt("SoundBool"), PlayerPrefs.GetInt("MusicBool")));
    }

    [Fact]
    public void EscapeClosesThePanelAndTogglesEverySecondPress()
    {
        BackButtonHandler panel = null;
        BackButtonToggle pause = null;
        int pressed = 0, toggled = 0;
        Scene(() =>
        {
            panel = Make<BackButtonHandler>("Settings");
            ControlsTests.Set(panel, "_automaticEnableDisable", true);
            panel.DoThisWhenBackButtonPressed.AddListener(() => panel.gameObject.SetActive(false));
            pause = Make<BackButtonToggle>("Pause");
            pause.DoThisWhenBackButtonPressed.AddListener(() => pressed++);
            pause.DoThisWhenToggled.AddListener(() => toggled++);
        });
        // The first press closes the panel; the toggle is still disabled, so it counts nothing.
        Escape();
        Assert.Equal((false, 0), (panel.gameObject.activeSelf, pressed));
        panel.gameObject.SetActive(true);
        pause.SetEnabledState(true);
        Escape(); Escape(); Escape();
        // After it is enabled, three presses count three times but toggle once, on the second
        // press.
        Assert.Equal((false, 3, 1), (panel.gameObject.activeSelf, pressed, toggled));
    }

    [Fact]
    public void MenuButtonsSwitchPanelsAndHighlightTheOpenTab()
    {
        GameObject hangar = null, shop = null;
        ButtonHighlight mark = null;
        Scene(() =>
        {
            hangar = Make<Transform>("Hangar").gameObject;
            shop = Make<Transform>("Shop", null, false).gameObject;
            MenuTransition open = hangar.AddComponent<MenuTransition>(), back = shop.AddComponent<MenuTransition>();
            (open.From, open.To, back.From, back.To) = (hangar, shop, shop, hangar);
            mark = shop.AddComponent<ButtonHighlight>();
            mark._button = MakeButton("Shop", open, open.Go);
            mark._text = mark._button.GetComponentInChildren<Text>();
            MakeButton("Back", back, back.Go);
            ActiveStateToggler toggler = hangar.AddComponent<ActiveStateToggler>();
            toggler._target = Make<Transform>("Settings", null, false).gameObject;
            MakeButton("Options", toggler, toggler.ToggleActiveState);
        });
        Click(Named("Shop button"));
        // When the shop opens, its tab text takes the pressed color; going back restores the
        // normal color.
        Assert.Equal((false, true, mark._button.colors.pressedColor), (hangar.activeSelf, shop.activeSelf, mark._text.color));
        Click(Named("Back button"));
        Assert.Equal((true, false, mark._button.colors.normalColor), (hangar.activeSelf, shop.activeSelf, mark._text.color));
        // Options shows Settings, and a second click hides it.
        Click(Named("Options button"));
        Assert.NotNull(Named("Settings"));
        Click(Named("Options button"));
        Assert.Null(Named("Settings"));
    }

    [Fact]
    public void AnimationIsTimedWithEventsAndLoopsUntilStopped()
    {
        BaseAnimation plain = null, loop = null, slow = null;
        List<string> once = null, looped = null;
        Scene(() =>
        {
            once = Log(plain = Make<BaseAnimation>("Once"));
            looped = Log(loop = Make<BaseAnimation>("Loop"));
            slow = Make<BaseAnimation>("Slow");
            // The loop flag is set at build time, before the animation starts.
            ControlsTests.Set(loop, "_loop", true);
        });
        Host.RunFrame();
        plain.StartAnimation(1f);
        loop.StartAnimation(1f);
        slow.StartAnimation(1f, 0.2f);
        // At 0.9 s the 1 s animation has only started. By 2.2 s it has ended, and the looping one
        // has run two full cycles and begun a third: 3 + 3 + 1 = 7 entries.
        Host.Run(0.9f);
        Assert.Equal(new[] { "start" }, once);
        Host.Run(1.3f);
        Assert.Equal(new[] { "start", "end" }, once);
        // With its second argument of 0.2, the slow animation is also finished by 2.2 s.
        Assert.False(slow.IsAnimating);
        Assert.Equal(new[] { "start", "end", "restart", "start", "end", "restart", "start" }, looped);
        loop.StopAnimation();
        // After the stop, 1.5 more seconds add no entries.
        Host.Run(1.5f);
        Assert.Equal(7, looped.Count);
    }

    [Fact]
    public void FaderClearsAtStartAndCoversOnFadeIn()
    {
        ScreenFader fader = null;
        Scene(() => (fader = Make<ScreenFader>("Fader")).Fader = fader.gameObject.AddComponent<Image>());
        // At start the fader fades out: after 0.55 s its image is disabled and the fade-out is
        // done.
        Host.Run(0.55f);
        Assert.Equal((false, true), (fader.Fader.enabled, fader.FadingOutDone));

        fader.StartFadeIn();
        Host.Run(0.25f);
        // Partway through the fade-in the alpha is between 0.1 and 0.9; after another second the
        // image is enabled and the fade-in is done.
        Assert.InRange(fader.Fader.color.a, 0.1f, 0.9f);
        Host.Run(1f);
        Assert.Equal((true, true), (fader.Fader.enabled, fader.FadingInDone));
    }
}
