/*
 * Runs the loading screen. On first launch it shows a quality picker; otherwise it applies the
 * saved quality and fades in. It also restores saved mute settings and starts the Facebook SDK,
 * reporting the install once the SDK is ready, and LoadNext then opens the Game scene.
 */
using UnityEngine;

public class LoadManager : MonoBehaviour
{
    public GameObject qualitySelect;
    public dfTweenFloat fadeIn;

    void Awake()
    {
        //Clear the cached shaders seeing as we're loading Reflective-Bumped Diffuse VERY OFTEN
        Handheld.ClearShaderCache();

        // -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen on.
        Screen.sleepTimeout = -1;
    }

    void Start()
    {
        if (PlayerPrefs.GetInt("Quality", -1) == -1)
            qualitySelect.SetActive(true);
        else
            Show();

        if (PlayerPrefs.GetInt("Music", 1) == 0)
            MasterAudio.MutePlaylist();
        if (PlayerPrefs.GetInt("Sound", 1) == 0)
            MasterAudio.MuteBus("SFX");

        FB.Init(PublishInstall, null);
    }

    void PublishInstall()
    {
        FB.PublishInstall(null);
    }

    public void Show()
    {
        MasterAudio.TriggerPlaylistClip("rasta");

        // Any saved value other than 2, including the unset -1, falls back to quality level 0.
        if (PlayerPrefs.GetInt("Quality", -1) == 2)
        {
            QualitySettings.SetQualityLevel(2);
        }

        else
        {
            QualitySettings.SetQualityLevel(0);
        }
        qualitySelect.SetActive(false);
        fadeIn.Play();
    }


    public void LoadNext()
    {
        Application.LoadLevel("Game");
    }
}
