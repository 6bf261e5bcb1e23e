/*
 * Shows a VideoPlayer's output in a RawImage. At Awake the player is set to API-only rendering
 * with frame-ready events, and each ready frame assigns the player's texture to the image.
 */
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;

[RequireComponent(typeof(VideoPlayer), typeof(RawImage))]
public class UIVideoPlayer : MonoBehaviour
{
    private VideoPlayer videoPlayer;
    private RawImage rawImage;

    private void Awake()
    {
        GetComponents();
        InitializeComponents();
    }

    private void GetComponents()
    {
        videoPlayer = GetComponent<VideoPlayer>();
        rawImage = GetComponent<RawImage>();
    }
    
    private void InitializeComponents()
    {
        videoPlayer.renderMode = VideoRenderMode.APIOnly;
        videoPlayer.sendFrameReadyEvents = true;
        videoPlayer.frameReady += VideoPlayer_FrameReady;

        // A white tint shows the video's colours unchanged.
        rawImage.color = Color.white;
    }

    private void VideoPlayer_FrameReady(VideoPlayer source, long frameIdx)
    {
        rawImage.texture = source.texture;
    }
}
