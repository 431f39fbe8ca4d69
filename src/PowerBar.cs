/*
 * Drains a power bar each tick of EventHelper's 20 ms event while running, and plays warning
 * sounds as the bar gets low. When the bar is almost empty it stops the controller's normal
 * flapping. SpeedUp raises the drain rate through ten fixed levels, and Restore refills the bar.
 * The bar starts stopped and drains only after StartReduce is called.
 */
using UnityEngine;

public class PowerBar : MonoBehaviour
{
    public RectTransform rectTransform_PowerBarValue;
    public SoloModeController controller;
    public Animator anim_SpeedUp;
    readonly int animHash_Show = Animator.StringToHash("Show");
    private int speedLevel = 0;

    public UnityEngine.UI.Image imageSpeedUp;

    private float value = 1f;
    private Vector3 vector3ValueScale = Vector3.one;
    /// <summary>
    /// Starts at level 0's rate, so a full bar empties in 1000 ticks.
    /// </summary>
    private float reduceSpeed = 1f / 1000f;
    private bool isStoped = true;

    /// <summary>
    /// Thresholds for three countdown sounds and a final exhaust, each fired once until Restore.
    /// </summary>
    private float[] aCountDownValue = new float[] { 0.3f, 0.2f, 0.1f, 0.001f };
    private bool[] aTriggerCountDown = new bool[] { true, true, true, true };

    /// <summary>
    /// Each level drains about 1.166 times faster than the one before, up to 0.004, which empties a
    /// full bar in 250 ticks.
    /// </summary>
    private float[] aLevelSpeed = new float[] {
        0.001f,
        0.001166f,
        0.001361f,
        0.001587f,
        0.001852f,
        0.00216f,
        0.002519f,
        0.002939f,
        0.003428f,
        0.004f };

    public void Initialize_OnStart()
    {
        EventHelper.Instance.EventUpdateEvery20ms += UpdateEvery20ms;
    }

    private void UpdateEvery20ms()
    {
        if (isStoped) return;

        if (value > 0)
        {
            value -= reduceSpeed;
        }
        else
        {
            value = 0;
        }

        vector3ValueScale.x = value;
        rectTransform_PowerBarValue.localScale = vector3ValueScale;

        // The nested else-if chain lets each threshold fire only after the one above it has
        // already fired, so at most one sound plays per tick.
        if (value < aCountDownValue[0])
        {
            if (aTriggerCountDown[0])
            {
                aTriggerCountDown[0] = false;
                Sound_Helper.Instance.MakeSound_countDown();
            }
            else if (value < aCountDownValue[1])
            {
                if (aTriggerCountDown[1])
                {
                    aTriggerCountDown[1] = false;
                    Sound_Helper.Instance.MakeSound_countDown();
                }
                else if (value < aCountDownValue[2])
                {
                    if (aTriggerCountDown[2])
                    {
                        aTriggerCountDown[2] = false;
                        Sound_Helper.Instance.MakeSound_countDown();
                    }
                    else if (value < aCountDownValue[3])
                    {
                        if (aTriggerCountDown[3])
                        {
                            aTriggerCountDown[3] = false;
                            Sound_Helper.Instance.MakeSound_exhaust();
                            // After exhaust, taps go to the player's after-exhaust handling
                            // instead of a normal flap.
                            controller.canFly = false;
                        }
                    }
                }
            }
        }
    }

    public void Restore()
    {
        value = 1f;
        aTriggerCountDown[0] = true;
        aTriggerCountDown[1] = true;
        aTriggerCountDown[2] = true;
        aTriggerCountDown[3] = true;
        rectTransform_PowerBarValue.localScale = Vector3.one;
        controller.canFly = true;
    }

    public void StopReduce()
    {
        isStoped = true;
    }

    public void StartReduce()
    {
        isStoped = false;
    }

    public void SpeedUp()
    {
        // Level stops at 9, the last index of aLevelSpeed; later calls do nothing.
        if (speedLevel < 9)
        {
            speedLevel++;
            reduceSpeed = aLevelSpeed[speedLevel];
            anim_SpeedUp.enabled = true;
            imageSpeedUp.enabled = true;
            // The speed-up animation and image are hidden again 2.4 seconds later.
            Invoke("DisableAnimator", 2.4f);
            anim_SpeedUp.SetTrigger(animHash_Show);
            Sound_Helper.Instance.MakeSound_speedUp();
        }
    }

    private void DisableAnimator()
    {
        anim_SpeedUp.enabled = false;
        imageSpeedUp.enabled = false;
    }
}
