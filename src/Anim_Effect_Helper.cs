/*
 * Pools feather effect objects created in Start and shows one at a requested spot for a limited
 * time. The four parallel arrays share one index per slot. MakeEffect_feather claims the first
 * idle slot, the 100 ms event counts that slot down and hides it, and OnStageParallelMove shifts
 * the live ones with the stage.
 */
using UnityEngine;

public class Anim_Effect_Helper : MonoBehaviour 
{
	public static Anim_Effect_Helper Instance;
	
	public GameObject feather_prefab;
	
	private GameObject[] goFeather;
	private Transform[] transFeather;
	private bool[] activeFeather;
	private int[] timerFeather;
	
	private int i;
	private Vector3 targetPos;

	void Awake() 
	{
		Instance = this;
	}

	// Use this for initialization
	void Start () 
	{
		EventHelper.Instance.EventUpdateEvery100ms += OnEventUpdateEvery100ms;
		
		// The pool holds 3 slots when a GUI_Manager instance exists and 6 otherwise; a request
		// made while every slot is busy is dropped.
		if(GUI_Manager.Instance != null)
		{
			goFeather = new GameObject[3];
			transFeather = new Transform[3];
			activeFeather = new bool[3];
			timerFeather = new int[3];
		}
		else
		{
			goFeather = new GameObject[6];
			transFeather = new Transform[6];
			activeFeather = new bool[6];
			timerFeather = new int[6];
		}
		
		for (i = 0; i < goFeather.Length; i++)
		{
			goFeather[i] = Instantiate(feather_prefab, Vector3.zero, Quaternion.identity) as GameObject;
			goFeather[i].SetActive(false);
			activeFeather[i] = false;
			transFeather[i] = goFeather[i].transform;
			timerFeather[i] = 0;
		}
	}
	
	private void OnEventUpdateEvery100ms()
	{
		for (i = 0; i < goFeather.Length; i++)
		{
			if(!activeFeather[i]) continue;
			
			// A feather started at 15 survives 15 decrementing ticks and is hidden on the 16th.
			if(timerFeather[i] <= 0)
			{
				goFeather[i].SetActive(false);
				activeFeather[i] = false;
			}
			else timerFeather[i]--;
		}
	}
	
	public void MakeEffect_feather(ref Vector3 pos)
	{
		for (i = 0; i < goFeather.Length; i++)
		{
			if(!activeFeather[i])
			{
				// Only x and y come from pos; z is pinned at -0.5.
				targetPos.Set(pos.x, pos.y, -0.5f);
				transFeather[i].position = targetPos;
				goFeather [i].SetActive(true);
				activeFeather[i] = true;
				timerFeather[i] = 15;
				break;
			}
		}
	}
	
	public void OnStageParallelMove(float _distanceY)
	{
		for (i = 0; i < goFeather.Length; i++)
		{
			if (activeFeather[i])
				transFeather[i].Translate(0, _distanceY, 0);
		}
	}
}
