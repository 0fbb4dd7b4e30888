/*
 * Drives a play session from an audio track. Start hooks spectrumReturned to the SpectrumAnalyzer,
 * then either loads a path from PlayerPrefs through a WWW coroutine or uses _DefaultAudioClip.
 * Once a clip is in place, mbFinishedLoadingTrack lets Update poll checkIfMusicStarted, which sets
 * the countdown and title and starts looping playback. Each spectrum callback drives the equalizer
 * bars, picks new road-curve targets and forwards the volumes to ObstacleManager. Update counts
 * the track down, releases obstacles and camera movement after seven seconds, eases the curve
 * offsets toward their targets, and at zero opens the completion screen and freezes time.
 */
using System.Collections;
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Unity adds an AudioSource alongside this component, which audio and
/// GetComponent&lt;AudioSource&gt; below depend on.
/// </summary>
[RequireComponent(typeof(AudioSource))]

public class Equalizer : MonoBehaviour
{
    public EqualizerBar[] _EqualizerBars;
    public CurvedControls _CurveControl;
    public ObstacleManager _ObstacleManager;
    public CameraScr _CameraScr;
    public AudioBar _AudioBar;
    public GameObject _TextObject;
    public GameObject _TextObject2;
    public Material _SharedMaterial;
    public bool
        _PlayFromLibrary; // This checks if the song is being played from the Library or just a heard song.
    public GameObject _fadeTxtPrefab;
    public ScoreManager _ScoreManager;
    public ScreenManager _ScreenManager;
    public AudioClip _DefaultAudioClip;

    /// <summary>
    /// Kept while a load is running so OnDestroy can dispose it if the object goes away
    /// mid-download.
    /// </summary>
    private WWW mWWW;
    private float curveValue = 0;
    private float reqCurveValue = 0;
    private float curveValue2 = 0;
    private float reqCurveValue2 = 0;
    /// <summary>
    /// Seconds since the curve targets last changed; spectrumReturned picks new targets only when
    /// it reaches countChangeCount, and Update advances it only after obstacles begin.
    /// </summary>
    private float count = 0;
    private float countChangeCount = 2;

    /// <summary>
    /// Seconds of play left; trackLengthStart keeps the full length for the progress ratio and the
    /// seven-second start check.
    /// </summary>
    private float trackLength;
    private float trackLengthStart = 1;

    private bool mbObstaclesBegin = false;
    private bool mbGameOver = false;
    private bool mbFinishedLoadingTrack = false;
    private bool mbTrackPlayMode;

    string mediaFilePath = string.Empty;


    void Start()
    {
        // A SpectrumAnalyzer must be on this object, or this line throws.
        gameObject.GetComponent<SpectrumAnalyzer>().delegateFunction = spectrumReturned;

        // A missing key reads as 0, which selects the built-in clip.
        if (PlayerPrefs.GetInt("PlayFromLibrary") != 0)
        {
            _PlayFromLibrary = true;
            mediaFilePath = PlayerPrefs.GetString("MusicURL");
            playSelectedMusic();
        }
        else
        {
            audio.clip = _DefaultAudioClip;
            // The default clip needs no download, so Update can start polling it at once.
            mbFinishedLoadingTrack = true;
        }
    }

    void playSelectedMusic()
    {
        bool validMusicFile = true;

        // An empty path skips the download and goes straight to the invalid-track popup.
        if (mediaFilePath.Length == 0 || mediaFilePath == string.Empty)
        {
            validMusicFile = false;
        }

        if (validMusicFile)
        {
            // The callback runs after the WWW request finishes; on success it assigns the clip and
            // lets Update start polling.
            StartCoroutine(
                loadAudioFileAtPath(mediaFilePath,
                    (didSucceed, error, clip) =>
                    {
                       
                        if (didSucceed)
                        {
                            if (_TextObject != null)
                            {
                                _TextObject.GetComponent<TextMesh>().text = "LOADED TRACK";
                            }
                            audio.clip = clip;
                            mbFinishedLoadingTrack = true;
                        }
                        else
                        {
                            validMusicFile = false;
                        }

                        // validMusicFile is captured by the lambda, so a failed load flips it
                        // above and falls into the same error path as an empty path.
                        if (!validMusicFile)
                        {
                            if (_TextObject != null)
                            {
                                _TextObject.GetComponent<TextMesh>().text = "INVALID TRACK";
                            }
                            mbFinishedLoadingTrack = false;
                            _ScreenManager.userdata = "InGame";
                            _ScreenManager.LoadScreen("InvalidPopUpItemManager");
                        }
                    }));
        }
        else
        {
            if (_TextObject != null)
            {
                _TextObject.GetComponent<TextMesh>().text = "INVALID TRACK";
            }
            mbFinishedLoadingTrack = false;
            _ScreenManager.userdata = "InGame";
            _ScreenManager.LoadScreen("InvalidPopUpItemManager");
        }
    }

    void spectrumReturned(float[] volumeArray)
    {
        // Expects _EqualizerBars to have at least as many entries as the array, which is six from
        // SpectrumAnalyzer.
        for (int i = 0; i < volumeArray.Length; i++)
        {
            _EqualizerBars[i].setVolumeLevel(volumeArray[i]);
        }

        if (count >= countChangeCount)
        {
            count = 0;

            // Compares the previous target, not the current curve, with the band times 20; e.g.
            // previous 10 and band 0.6 gives 10 > 12 false, so the target stays 10, while band 0.4
            // gives 10 > 8 and the target swings to -10.
            if (reqCurveValue > volumeArray[0] * 20)
            {
                reqCurveValue = -10;
            }
            else
            {
                reqCurveValue = 10;
            }

            if (reqCurveValue2 > volumeArray[1] * 20)
            {
                reqCurveValue2 = -10;
            }
            else
            {
                reqCurveValue2 = 10;
            }
        }

        // Obstacle spacing and camera speed follow the same volumes through
        // ObstacleManager.ValuesFromBeats.
        if (_ObstacleManager != null)
        {
            _ObstacleManager.ValuesFromBeats(volumeArray);
        }
    }


    void Update()
    {
        // Polls every frame until the clip is ready; checkIfMusicStarted clears the flag when it
        // starts playback.
        if (mbFinishedLoadingTrack)
        {
            checkIfMusicStarted();
        }

        // Nothing below runs until playback has started.
        if (!mbTrackPlayMode)
        {
            return;
        }

        // Seven seconds into play, shows a fading hint parented to the camera, releases the
        // obstacle timer and starts the camera; mbObstaclesBegin keeps this to one time.
        if (!mbObstaclesBegin && trackLengthStart - trackLength > 7)
        {
            GameObject temp = Instantiate(_fadeTxtPrefab) as GameObject;
            temp.GetComponent<TextMesh>().text = "tilt let and right";
            temp.transform.parent = _CameraScr.transform;
            mbObstaclesBegin = true;
            _ObstacleManager.mbWaitingForStartSignal = false;

            if (_CameraScr != null)
            {
                _CameraScr.BeginCameraMove();
            }
        }

        if (trackLength > 0)
        {
            trackLength -= Time.deltaTime;

            if (_AudioBar != null)
            {
                if (trackLength != 0)
                {
                    if (trackLength / trackLengthStart < 1f)
                    {
                        // Remaining time over full length, so the bar empties as the track plays;
                        // e.g. 45 of 90 seconds gives 0.5.
                        _AudioBar._Completion = trackLength / trackLengthStart;
                    }
                }

                if (_TextObject2 != null)
                {
                    // Pads seconds below 10 with a zero; e.g. 75.4 s shows 1:15 and 65.2 s shows
                    // 1:05.
                    string zero = trackLength % 60 < 10 ? "0" : string.Empty;

                    _TextObject2.GetComponent<TextMesh>().text = (int) (trackLength / 60)
                                                                 + ":" + zero + (int) (trackLength % 60);
                }
            }
        }
        else
        {
            // Runs once when the countdown runs out; timeScale 0 also makes deltaTime 0 for
            // everything scaled by it.
            if (!mbGameOver)
            {
                mbGameOver = true;
                _ScreenManager.LoadScreen("CompletePopUpItemManager");
                Time.timeScale = 0;
            }
        }

        if (mbObstaclesBegin)
        {
            count += Time.deltaTime;

            // Each frame closes the gap to the target by gap times deltaTime; the vertical value
            // is held at 5 or above, so a -10 target leaves it at 5.
            curveValue += (reqCurveValue - curveValue) * Time.deltaTime;
            if (curveValue < 5)
            {
                curveValue = 5;
            }

            _CurveControl.Offset.y = curveValue;

            curveValue2 += (reqCurveValue2 - curveValue2) * Time.deltaTime;

            _CurveControl.Offset.x = curveValue2;
        }
    }

    /// <summary>
    /// Pauses or resumes the AudioSource and passes the same state to CarScript on an object named
    /// Car, if one is found.
    /// </summary>
    public void PauseGame(bool pBoolState)
    {

        if (pBoolState == true)
        {
            GetComponent<AudioSource>().Pause();
        }
        else
        {
            GetComponent<AudioSource>().Play();
        }

        GameObject tmpGameObject = GameObject.Find("Car");

        if (tmpGameObject)
        {
            tmpGameObject.GetComponent<CarScript>().onPause(pBoolState);
        }
    }

    /// <summary>
    /// Returns the title text, which checkIfMusicStarted sets and trims to 50 characters plus an
    /// ellipsis.
    /// </summary>
    public string GetSongName()
    {
        return _TextObject.GetComponent<TextMesh>().text;
    }

    void checkIfMusicStarted()
    {
        if (audio == null)
        {
            return;
        }

        // Waits until the clip can play and is not already playing; unless FullSong is 1 (a
        // missing key reads as 0), the countdown is fixed at 90 seconds.
        if (!audio.isPlaying && audio.clip.isReadyToPlay)
        {
            if (!_PlayFromLibrary)
            {
                trackLength = audio.clip.length;
            }
            else
            {
                trackLength = audio.clip.length;
            }

            if (PlayerPrefs.GetInt("FullSong") != 1)
            {
                trackLength = 90;
            }

            if (_TextObject2 != null)
            {
                string zero = trackLength % 60 < 10 ? "0" : string.Empty;

                _TextObject2.GetComponent<TextMesh>().text =
                    (int)(trackLength / 60) + ":" + zero + (int)(trackLength % 60);
            }

            if (_TextObject != null)
            {
                if (!_PlayFromLibrary)
                {
                    _TextObject.GetComponent<TextMesh>().text = audio.clip.name;
                }
                else
                {
                    _TextObject.GetComponent<TextMesh>().text = PlayerPrefs.GetString("MusicTitle");
                }
            }

            if (_TextObject != null && _TextObject.GetComponent<TextMesh>().text.Length > 50)
            {
                _TextObject.GetComponent<TextMesh>().text = _TextObject.GetComponent<TextMesh>().text.Substring(0, 50) +
                                                            "...";
            }

            // Taken after any 90-second override, so the progress ratio uses the same length as
            // the countdown.
            trackLengthStart = trackLength;

            mbFinishedLoadingTrack = false;

            audio.volume = 1;
            // Looping keeps audio going when the countdown outlasts the clip, which the 90-second
            // override allows for short clips.
            audio.loop = true;
            audio.Play();
            mbTrackPlayMode = true;
        }
    }


    IEnumerator loadAudioFileAtPath(string finalFilePath, Action<bool, string, AudioClip> onComplete)
    {
        if (!finalFilePath.StartsWith("file:"))
        {
            finalFilePath = "file://" + finalFilePath;
        }

        mWWW = new WWW(finalFilePath);

        yield return mWWW;

        // check for errors
        if (mWWW.error != null)
        {
            onComplete(false, mWWW.error, null);
        }
        else
        {
            // Requests a 2D streamed clip; a null result is reported as a failure with whatever
            // error text WWW holds.
            AudioClip audioTrack = mWWW.GetAudioClip(false, true);
            if (audioTrack != null)
            {
                onComplete(true, null, audioTrack);
            }
            else
            {
                onComplete(false, mWWW.error, null);
            }
        }

        // Clearing mWWW tells OnDestroy there is no pending request left to dispose.
        mWWW.Dispose();
        mWWW = null;
    }

    void OnDestroy()
    {
        // A non-null mWWW means a load is still pending; stopping the coroutine first keeps it
        // from using the disposed request.
        if (mWWW != null)
        {
            Debug.Log("I'm Stuck");
            StopAllCoroutines();
            mWWW.Dispose();
            mWWW = null;
        }
    }
}
