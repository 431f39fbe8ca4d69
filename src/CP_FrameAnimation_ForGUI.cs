/*
 * Loops an Image through a sprite array, moving one frame on each 100 ms tick from the event
 * helper while playing. Initialize must run before Play, Pause or Stop matter, because it supplies
 * the image and frames and subscribes to the tick.
 */
using UnityEngine;
using UnityEngine.UI;

public class CP_FrameAnimation_ForGUI : MonoBehaviour
{
    private Image image;
    private Sprite[] a_Sprite_Frames;

    private bool isPlaying = false;
    private int currentFrameIndex;

    private bool isEventRegistered = false;

    public void Initialize(Image _image, Sprite[] _a_Sprite_Frames)
    {
        this.image = _image;
        this.a_Sprite_Frames = _a_Sprite_Frames;

        Play();

        // The index is reset here, so the first tick moves to frame 1, not frame 0. With 4 frames
        // the shown order is 1, 2, 3, 0, 1.
        this.currentFrameIndex = 0;

        // The flag stops a second Initialize from subscribing twice, which would double the
        // playback speed.
        if (!isEventRegistered)
        {
            isEventRegistered = true;
            EventHelper.Instance.EventUpdateEvery100ms += OnEventUpdateEvery100ms;
        }
    }

    public void Play()
    {
        this.isPlaying = true;
    }

    public void Pause()
    {
        this.isPlaying = false;
    }

    public void Stop()
    {
        this.isPlaying = false;
        this.currentFrameIndex = 0;
    }

    void OnEventUpdateEvery100ms()
    {
        if (this.isPlaying)
        {
            if (currentFrameIndex < a_Sprite_Frames.Length - 1)
            {
                currentFrameIndex++;
            }
            else
            {
                currentFrameIndex = 0;
            }

            image.sprite = a_Sprite_Frames[currentFrameIndex];
        }
    }
}
