/*
 * Plays a video clip into a RawImage and loads the "Home" scene when it ends. A coroutine adds a
 * VideoPlayer and an AudioSource at runtime, waits frame by frame for preparation, shows the
 * player's texture, and waits for playback to stop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class StreamVideo : MonoBehaviour
{
    public RawImage image;
    public VideoClip videoToPlay;

    private VideoPlayer videoPlayer;
    private VideoSource videoSource;

    // Use this for initialization
    void Start()
    {
        // Keeps the app updating, and so keeps this coroutine running, when it loses focus.
        Application.runInBackground = true;
        StartCoroutine(playVideo());
    }

    IEnumerator playVideo()
    {
        videoPlayer = gameObject.AddComponent<VideoPlayer>();

        videoPlayer.playOnAwake = false;
        videoPlayer.source = VideoSource.VideoClip;
        videoPlayer.audioOutputMode = VideoAudioOutputMode.AudioSource;
        // The audio track must be enabled and given its audio source before Prepare.
        videoPlayer.EnableAudioTrack(0, true);
        videoPlayer.SetTargetAudioSource(0, gameObject.AddComponent<AudioSource>());

        videoPlayer.clip = videoToPlay;

        videoPlayer.Prepare();
        // Yields one frame per check; the player's texture can be used only once preparation has
        // finished.
        while (!videoPlayer.isPrepared)
        {
            yield return null;
        }
        image.texture = videoPlayer.texture;

        videoPlayer.Play();

        // Playback counts as over once isPlaying goes false, so the scene change follows the end
        // of the clip.
        while (videoPlayer.isPlaying)
        {
            yield return null;
        }

        Application.LoadLevel("Home");
    }
}
