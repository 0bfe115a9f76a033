/*
 * Plays background music and one-shot effects for every SoundName value, choosing in Start between
 * the Android native audio plugin and Unity AudioSources. On Android the track and the effects are
 * loaded into the plugin and their ids kept. Elsewhere the same files are streamed from
 * StreamingAssets by coroutines into AudioClips. PlaySound and PlayMusic check the Settings
 * singleton flags, then route to the backend Start chose.
 */
using AndroidNativeAudioPlugin;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static AndroidNativeAudioPlugin.ANAMusic;

public class Sounds : Singleton<Sounds>
{
    private AudioSource songSource;
    private AudioSource soundSource;

    private AudioClip backgroundMusic;

    const string folder = "Sounds/";
    const string music = "Music.mp3";
    string androidFolder = "";

    /// <summary>
    /// Plugin ids from AndroidNativeAudio.load, filled only on Android; sounds_unity holds the
    /// clips used on other platforms.
    /// </summary>
    private Dictionary<SoundName, int> sounds = new Dictionary<SoundName, int>();
    private Dictionary<SoundName, AudioClip> sounds_unity = new Dictionary<SoundName, AudioClip>();

    int musicPosition;

    /// <summary>
    /// Static, so it is shared by every Sounds instance; PlayMusic sets it and StopMusic clears it,
    /// which keeps PlayMusic from restarting a track already marked as playing.
    /// </summary>
    static bool isMusicPlayed;
    bool isMusicLoaded;

    const string poolProblem = "Use makePool() before load()";
    const float volumeForAndroidAudio = 0.25f;

    void Start()
    {
        // Keeps the object, its loaded ids and its AudioSources alive across scene loads.
        DontDestroyOnLoad(gameObject);

        if (Application.platform == RuntimePlatform.Android)
        {
            musicPosition = ANAMusic.load(folder + music, false, true, OnMusicLoaded, false);
            isMusicLoaded = true;

            // The pool is sized to the number of SoundName values, so each one can hold one loaded
            // entry.
            AndroidNativeAudio.makePool(Enum.GetValues(typeof(SoundName)).Length);

            foreach (SoundName sound in Enum.GetValues(typeof(SoundName)))
                if (!sounds.ContainsKey(sound))
                    sounds.Add(sound, AndroidNativeAudio.load(folder + sound.ToString() + ".mp3", false, null));
        }
        else
        {
            androidFolder = "file://" + Application.streamingAssetsPath.Replace("//", "/") + "//Sounds//";
            songSource = gameObject.AddComponent<AudioSource>();
            soundSource = gameObject.AddComponent<AudioSource>();
            // Effects get the same 0.25 volume used for Android playback; the music source keeps
            // its default volume.
            soundSource.volume = volumeForAndroidAudio;

            // Loading is asynchronous, so PlaySound skips any sound whose clip has not yet been
            // added to sounds_unity.
            StartCoroutine(LoadMusic());

            foreach (SoundName sound in Enum.GetValues(typeof(SoundName)))
                StartCoroutine(LoadSound(sound));
        }
    }

    #region Android
    /// <summary>
    /// Rebuilding the pool drops every id, so only the requested sound is reloaded here; PlaySound
    /// reloads the others when they are next asked for.
    /// </summary>
    void OnPoolProblem(SoundName soundName)
    {
        AndroidNativeAudio.makePool(Enum.GetValues(typeof(SoundName)).Length);
        sounds.Clear();
        sounds.Add(soundName, AndroidNativeAudio.load(folder + soundName.ToString() + ".mp3", false, null));
    }

    public void ReleasePool()
    {
        AndroidNativeAudio.releasePool();
    }
    #endregion

    IEnumerator LoadMusic()
    {
        WWW www = new WWW(androidFolder + music);
        yield return www;

        backgroundMusic = www.GetAudioClip(false, false, AudioType.MPEG);
        www.Dispose();
        OnMusicLoaded(0);
    }

    /// <summary>
    /// Called by ANAMusic.load on Android and by LoadMusic elsewhere, which ignores the id. If
    /// reading the setting throws, the float overload tries once more after one second, without a
    /// catch.
    /// </summary>
    void OnMusicLoaded(int resId)
    {
        try
        {
            if (Singleton<Settings>.Instance.data.isMusicOn)
                PlayMusic();
        }
        catch
        {
            StartCoroutine(OnMusicLoaded(1.0f));
        }
    }

    IEnumerator OnMusicLoaded(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        if (Singleton<Settings>.Instance.data.isMusicOn)
            PlayMusic();
    }

    IEnumerator LoadSound(SoundName soundName)
    {
        WWW www = new WWW(androidFolder + soundName.ToString() + ".mp3");
        yield return www;

        sounds_unity.Add(soundName, www.GetAudioClip(false, false, AudioType.MPEG));
        www.Dispose();
    }

    public void PlaySound(SoundName soundName)
    {
        if (Singleton<Settings>.Instance.data.isSoundOn)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                // Reloads ids removed by OnPoolProblem, RemoveSoundsOfButtons or
                // RemoveSoundsOfPowerUps.
                if (!sounds.ContainsKey(soundName))
                {
                    try
                    {
                        sounds.Add(soundName, AndroidNativeAudio.load(folder + soundName.ToString() + ".mp3", false, null));
                    }
                    catch (Exception x)
                    {
                        // Only the pool message rebuilds here. With any other error the key stays
                        // missing, so sounds[soundName] below throws and the catch rebuilds and
                        // retries.
                        if (x.Message.Contains(poolProblem))
                            OnPoolProblem(soundName);
                    }
                }

                try
                {
                    int id = AndroidNativeAudio.play(sounds[soundName], volumeForAndroidAudio, volumeForAndroidAudio);

                    // An id of 0 counts as a failed play and is retried next frame, repeating for
                    // as long as 0 comes back.
                    if (id == 0)
                      StartCoroutine(PlaySoundInNextFrame(soundName));
                }
                catch
                {
                    OnPoolProblem(soundName);
                    StartCoroutine(PlaySoundInNextFrame(soundName));
                }
            }
            else
                if (sounds_unity.ContainsKey(soundName))
                soundSource.PlayOneShot(sounds_unity[soundName]);

        }
    }

    /// <summary>
    /// Waits one frame, then goes through PlaySound again, so the sound setting is checked again.
    /// </summary>
    IEnumerator PlaySoundInNextFrame(SoundName soundName)
    {
        yield return null;
        PlaySound(soundName);
    }

    public void PlayMusic()
    {
        if (!isMusicPlayed)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                ANAMusic.setLooping(musicPosition, true);

                ANAMusic.play(musicPosition);
            }
            else
            {
                if (!songSource.isPlaying)
                {
                    songSource.clip = backgroundMusic;
                    songSource.loop = true;
                    songSource.Play();
                }
                else
                    songSource.UnPause();
            }

            isMusicPlayed = true;
            isMusicLoaded = true;
        }
    }

    public void StopMusic()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Pauses every plugin music track, not only musicPosition.
            ANAMusic.pauseAll();
        }
        else
            songSource.Pause();

        isMusicPlayed = false;
    }

    public void StopSounds()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidNativeAudio.pauseAll();
        }
        else
            soundSource.Stop();
    }

    public void OnApplicationQuit()
    {
        // Plugin resources are released on quit unless LeavingGame.gameWasClosed is set.
        if (Application.platform == RuntimePlatform.Android && !LeavingGame.gameWasClosed)
            ReleaseMusicAndSounds();
    }

    private void ReleaseMusicAndSounds()
    {
        if (isMusicLoaded)
            ANAMusic.release(musicPosition);

        AndroidNativeAudio.releasePool();
        sounds.Clear();
    }

    /// <summary>
    /// Captures the current flag, mutes for time seconds, then restores the captured value,
    /// overwriting any change made meanwhile; it must be run with StartCoroutine.
    /// </summary>
    public IEnumerator DisableSoundsForATime(float time)
    {
        bool soundOn = Singleton<Settings>.Instance.data.isSoundOn;
        Singleton<Settings>.Instance.data.isSoundOn = false;

        yield return new WaitForSeconds(time);

        Singleton<Settings>.Instance.data.isSoundOn = soundOn;
    }

    /// <summary>
    /// Dropping these ids makes PlaySound load them again on next use; Unity clips are left
    /// untouched.
    /// </summary>
    public void RemoveSoundsOfButtons()
    {
        sounds.Remove(SoundName.ButtonPressed);
        sounds.Remove(SoundName.PanelClosed);
    }

    public void RemoveSoundsOfPowerUps()
    {
        sounds.Remove(SoundName.BuildingOrUpgradingStarted);
        sounds.Remove(SoundName.PlanePowerUp);
    }
}
