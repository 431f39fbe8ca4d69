/*
 * Flags a likely speed hack by timing blocks of 300 frames, counted through the shared per-frame
 * event. isCheater is set after three blocks in a row run above 70 frames per second.
 */
using UnityEngine;

public class AntiSpeedHack : MonoBehaviour
{
    public static AntiSpeedHack Instance;

    private float startTime;
    private float endTime;
    private int frameCount;
    private float frameRate;
    private int illegalValueCount = 0;

    public bool isCheater;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        isCheater = false;
        EventHelper.Instance.EventOnUpdate += OnUpdate;
    }

    void DetectSpeedHack()
    {
        endTime = Time.timeSinceLevelLoad;
        // Example: 300 frames over 4 seconds gives 75 fps and extends the streak. Any block at or
        // below 70 fps resets the streak, but nothing here clears isCheater once it is set.
        frameRate = frameCount / (endTime - startTime);
        startTime = endTime;
        frameCount = 0;

        if (frameRate > 70f)
        {
            illegalValueCount++;
            if(illegalValueCount >= 3)
            {
                isCheater = true;
            }
        }
        else
        {
            // reset counter
            illegalValueCount = 0;
        }
    }

    void OnUpdate()
    {
        if (this.frameCount < 300)
        {
            frameCount++;
        }
        else
        {
            DetectSpeedHack();
        }
    }
} // class
