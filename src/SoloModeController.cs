/*
 * Turns mouse or tap presses into player flap triggers through EventHelper's update event. It
 * chooses a normal or after-exhaust flap by canFly, which PowerBar sets. On a replay it subscribes
 * at Start. On first play it waits until GUI_Manager's delayed start call, so menu taps do not
 * flap.
 */
using UnityEngine;

public class SoloModeController : MonoBehaviour
{
    public Player player;
    public bool canFly;
    private bool isInitialized;

    private void Start()
    {
        if (!GUI_Manager._IS_FIRST_PLAY)
        {
            isInitialized = true;
            EventHelper.Instance.EventOnUpdate += OnEventOnUpdate;
        }
    }

    public void On333msOfStartGame()
    {
        if (!isInitialized)
        {
            EventHelper.Instance.EventOnUpdate += OnEventOnUpdate;
        }
    }

    private void OnEventOnUpdate()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (canFly)
            {
                player.SetTriggerControllerClick_True();
            }
            else
            {
                player.SetTriggerControllerClick_True_AfterExhaust();
            }
        }
    }
}
