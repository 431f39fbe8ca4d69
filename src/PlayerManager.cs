/*
 * Sets up one player for solo play, or two to four for multiplayer, passes per-step updates and
 * stop calls to them, and decides when the game ends. Initialize_OnStart must run first, because
 * it sets the count that bounds every loop, and it returns the transforms of the players in play.
 * In multiplayer OnPlayerDie counts down survivors and ends the game once fewer than two remain.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour 
{
	/// <summary>
	/// 人物父控件
	/// </summary>
	public Transform[] transPlayer;
	
	/// <summary>
	/// 人物——数组
	/// </summary>
	public Player[] player;




	private bool isMultiplayer = false;
	private int iPlayerCount = 0;

	//循环中间变量
	private int i;
	

	private int iAlivePlayerCount = 0;
	private int iWinnerPlayerID = -1;




	
	/// <summary>
	/// 初始化人物数组
	/// </summary>
	public Transform[] Initialize_OnStart()
	{
		// A GUI_Manager instance in the scene selects solo mode; otherwise the game starts in
		// multiplayer.
		if(GUI_Manager.Instance != null)
		{
			Initialize_Solo();
		}
		else
		{
			Initialize_Multiplayer();
		}
		return transPlayer;
	}//------------------------------------
	
	
	
	/// <summary>
	/// 更新每个玩家的位置
	/// </summary>
	public void OnUpdate(Vector3[] _posPlayer, float _deltaTime)
	{
		for(i=0; i<iPlayerCount; i++)
		{
			player[i].OnUpdate(ref _posPlayer[i], _deltaTime);
		}
	}//-------------------------------------------
	
	
	/// <summary>
	/// 玩家死亡：多玩家时设置优胜者并结束游戏
	/// </summary>
	public void OnPlayerDie()
	{
		if(isMultiplayer)
		{
			iAlivePlayerCount--;
			// With three players the first death leaves two and play goes on; the second leaves
			// one, whose index becomes the winner in versus mode.
			if(iAlivePlayerCount < 2)
			{
				if(GUI_Manager_ForMultiPlayer.Instance.IsVsMode())
				{
					SetWinnerPlayerIndex();
					
					GUI_Manager_ForMultiPlayer.Instance.SetWinnerPlayerID(iWinnerPlayerID);
				}
				EventHelper.Instance.CallEvent_GameOver_Multiplayer();
			}
		}
		else
		{
			EventHelper.Instance.CallEvent_GameOver_Solo();
		}
	}//---------------------------------------------

	/// <summary>
	/// 停止所有玩家
	/// </summary>
	public void Stop()
	{
		for(i=0; i<iPlayerCount; i++)
		{
			player[i].Stop();
		}
	}//------------------------------------
	
	
	
	
	
	
	
	
	
	//多玩家 在 玩多：设置优胜者ID
	private void SetWinnerPlayerIndex()
	{
		if(iAlivePlayerCount == 1)
		{
			// Takes the last player not in state 3; with no survivor the id is -1.
			for(i=0; i<iPlayerCount; i++)
			{
				if(player[i].iState != 3)
				{
					iWinnerPlayerID = i;
				}
			}
		}
		else
		{
			iWinnerPlayerID = -1;
		}
	}
	
	
	//初始化Solo人物
	private void Initialize_Solo()
	{
		isMultiplayer = false;
		iPlayerCount = 1;
		
		player = new Player[1];
		player[0] = transPlayer[0].GetComponent<Player>();
		player[0].Initialize_OnStart();
	}//------------------------------------------
	
	private void Initialize_Multiplayer()
	{
		isMultiplayer = true;
		
		// Clamps the stored count to 2..4, so 6 becomes 4; transPlayer needs four entries because
		// the layout below indexes up to 3.
		iPlayerCount = PlayerPrefs.GetInt("Mutiplayer_Player_AMOUNT", 2);
		if(iPlayerCount < 2)
		{
			iPlayerCount = 2;
		}
		else if(iPlayerCount > 4)
		{
			iPlayerCount = 4;
		}
		iAlivePlayerCount = iPlayerCount;
		
		
		
		Transform[] trans = new Transform[iPlayerCount];
		player = new Player[iPlayerCount];
		for(i=0; i<iPlayerCount; i++)
		{
			trans[i] = transPlayer[i];
			player[i] = trans[i].GetComponent<Player>();
			player[i].Initialize_OnStart();
		}
		InitializePlayerPos_InMultiplayer();
		
		// Replaced only after the layout runs, because that step still reaches the spare
		// transforms in order to destroy them.
		transPlayer = trans;
	}



	/// <summary>
	/// 更变Player的位置及动作
	/// </summary>
	private void InitializePlayerPos_InMultiplayer()
	{
		switch(iPlayerCount)
		{
		case 2:
			player[1].ChangeDirection();
			
			transPlayer[0].position = new Vector3(-3, -0.2f, -1);		
			transPlayer[1].position = new Vector3(3, -0.2f, -1);
			
			Destroy(transPlayer[2].gameObject);
			Destroy(transPlayer[3].gameObject);
			break;
		case 3:	
			if(GUI_Manager_ForMultiPlayer.Instance.IsVsMode())
			{
				if(Random.Range(0, 2) == 0)
				{
					player[1].ChangeDirection();
				}
			}
			player[2].ChangeDirection();

			transPlayer[0].position = new Vector3(-4.4f, -0.2f, -1);		
			transPlayer[1].position = new Vector3(0, -0.2f, -1);
			transPlayer[2].position = new Vector3(4.4f, -0.2f, -1);
			
			Destroy(transPlayer[3].gameObject);
			break;
		case 4:
			// Four players keep their scene positions; only players 2 and 3 turn around.
			player[2].ChangeDirection();
			player[3].ChangeDirection();

			break;
		default:
			break;
		}
	}//----------------------------------------
}
