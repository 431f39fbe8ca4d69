/*
 * Sets the first-play flags of both GUI managers back to true, through either an instance method
 * or an identical static one.
 */
using UnityEngine;

public class SceneReseter : MonoBehaviour
{
    public SceneReseter()
    {

    }

    // for _delegate
    public void Reset_SoloMode_And_MultiplayerMode()
	{
        GUI_Manager._IS_FIRST_PLAY = true;
        GUI_Manager_ForMultiPlayer._IS_FIRST_PLAY= true;
    }

    public static void Reset_SoloAndMultiplayerMode()
    {
        GUI_Manager._IS_FIRST_PLAY = true;
        GUI_Manager_ForMultiPlayer._IS_FIRST_PLAY = true;
    }
}
