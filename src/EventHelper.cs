using UnityEngine;

/// <summary>
/// Central clock: Update raises EventOnUpdate every frame, and a 20 ms repeating call derives the
/// 120 ms, 100 ms and 180 s events.
/// </summary>
public class EventHelper : MonoBehaviour
{
    public static EventHelper Instance;

    public delegate void Delegate();

    // GameOver
    public event Delegate Event_GameOver_Solo;
    public event Delegate Event_GameOver_Multiplayer;
    public event Delegate EventGameOver_ForGUIManager;
    
    // fixed update
    public event Delegate EventOnUpdate;
    public event Delegate EventUpdateEvery100ms;
    public event Delegate EventUpdateEvery120ms;
	public event Delegate EventUpdateEvery20ms;
	public event Delegate EventUpdateEvery180s;
    
	private int iTimer180s;
    private int iTimer100ms;
    private int iTimer120ms;

    // for game over
    private bool isGameOver = false;
    private int iTimerGameOver = 75;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        this.EventOnUpdate += Initialize_OnFirstUpdate;

        this.Event_GameOver_Solo += OnEventGameOver;
        this.Event_GameOver_Multiplayer += OnEventGameOver;
    }

    void Initialize_OnFirstUpdate()
    {
        // The repeating timer starts on the first Update and then this handler removes itself, so
        // it runs once.
        InvokeRepeating("UpdateEvery20ms", 0.02f, 0.02f);
        this.EventOnUpdate -= Initialize_OnFirstUpdate;
    }

    void Update()	// Using FixedUpdate may cause bug when the game is running under lower fps. ex. FacebookNews like in CardGame
	{
        if (EventOnUpdate != null)
		{
            EventOnUpdate();
		}
	}

    void OnEventGameOver()
    {
        // Unsubscribing makes game over latch only once even if both modes raise it.
        this.Event_GameOver_Solo -= OnEventGameOver;    // only call once
        this.Event_GameOver_Multiplayer -= OnEventGameOver;    // only call once

		isGameOver = true;
    }



	/// <summary>
	/// 20 - 120 - 100
	/// </summary>
	void UpdateEvery20ms()
	{
        if (EventUpdateEvery20ms != null)
		{
			EventUpdateEvery20ms();
		}

        // Counts 0..5, so this event fires every 6th tick, every 120 ms.
        if(this.iTimer120ms < 5)
        {
            iTimer120ms++;
        } 
        else
		{
            iTimer120ms = 0;

            if (EventUpdateEvery120ms != null)
			{
				EventUpdateEvery120ms();
			}
		}// end if this.iTimer120ms

        // Counts 0..4, so the 100 ms event fires every 5th tick, every 100 ms.
        if(this.iTimer100ms < 4)
        {
            iTimer100ms++;
        }else
		{
            iTimer100ms = 0;

            if (EventUpdateEvery100ms != null)
			{
				EventUpdateEvery100ms();
			}

            // Counts 100 ms events up to 1803 before firing, about 180 s of them.
            if(this.iTimer180s < 180 * 10 + 3)
			{
                iTimer180s ++;
            }else
			{
                iTimer180s = 0;
				
				if (EventUpdateEvery180s != null)
				{
					EventUpdateEvery180s();
				}
			}// end if this.iTimer180s
        } // end if this.iTimer100ms

		// game over
		if (isGameOver)
		{
			// Game over reaches the GUI after 75 ticks; clearing the event makes it fire only
			// once.
			if (iTimerGameOver <= 0)
			{
                if (EventGameOver_ForGUIManager != null)
				{
                    EventGameOver_ForGUIManager();
                    EventGameOver_ForGUIManager = null;

					// lock
					isGameOver = false;
				}
			}
			else
			{
				iTimerGameOver --;
			}
			
		} // end if isGameOver
	}

    // call event solo
    public void CallEvent_GameOver_Solo()
	{
        if (Event_GameOver_Solo != null)
		{
            this.Event_GameOver_Solo();
        }
    }

    // call event MULTIPLAYER
    public void CallEvent_GameOver_Multiplayer()
    {
        if (Event_GameOver_Multiplayer != null)
        {
            this.Event_GameOver_Multiplayer();
        }
    }
}
