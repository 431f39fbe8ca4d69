using UnityEngine;
using UnityEngine.UI;

public class TapToGo : MonoBehaviour
{
    public Animator animator;
    public Image image;
    public GameObject gObj;
    public Player player;
    private bool isDisappeared;

    /// <summary>
    /// Starts polling 0.41 seconds after showing, then every 0.12 seconds.
    /// </summary>
    public void Show()
    {
        InvokeRepeating("DetectEvery120ms", 410f / 1000f, 120f / 1000f);
        image.enabled = true;
        animator.enabled = true;
    }

    public void On333msOf_StartGame()
    {
        animator.enabled = false;
    }

    /// <summary>
    /// Once the player has any vertical speed, the hint plays its disappear animation and its
    /// object is destroyed 0.55 seconds later. The flag stops the trigger from firing again before
    /// then.
    /// </summary>
    private void DetectEvery120ms()
    {
        if (!isDisappeared)
        {
            if (player.vector3_Velocity.y != 0)
            {
                animator.enabled = true;
                animator.SetTrigger("Disappear");
                isDisappeared = true;
                Destroy(gObj, 550f / 1000f);
            }
        }
    }
}
