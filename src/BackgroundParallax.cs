/*
 * Moves background layers vertically to follow the camera, each by its own scale. Initialize must
 * run before OnUpdate, because it records the starting camera height and the number of layers the
 * loop walks.
 */
using UnityEngine;

public class BackgroundParallax : MonoBehaviour
{
    public Transform[] backgrounds;
    public float[] parallaxScale;
    private float previousCamPosY;

    private int i;
    private int length;

    public void Initialize()
    {
        previousCamPosY = Camera.main.transform.position.y;
        length = backgrounds.Length;
    }

    public void OnUpdate(float _currentCamPosY)
    {
        for (i = 0; i < length; i++)
        {
            // Each layer moves by the camera's change since the last call times its scale, so a
            // scale of 0.5 with a 2-unit camera rise moves that layer 1 unit. parallaxScale needs
            // at least as many entries as backgrounds.
            backgrounds[i].Translate(0, (_currentCamPosY - previousCamPosY) * parallaxScale[i], 0);
        }

        previousCamPosY = _currentCamPosY;
    }

    public void OnSkyBecameInvisible()
    {
        // Shortening the loop count leaves only backgrounds[0] moving from now on.
        length = 1;
    }

    public void OnStageParallelMove(float _distanceY)
    {
        // Adding the stage move to the stored height removes it from the next delta, so layers do
        // not jump by that distance.
        previousCamPosY += _distanceY;
    }
}
