/*
 * Drives one character as a state machine: states 0 and 4 do nothing, 1 runs on the ground, 2
 * flies under gravity with taps giving lift, and 3 tumbles away after death. Taps arrive through
 * the two trigger setters and are read in the next OnUpdate, which clears both at its end, so a
 * tap lasts one step. The caller owns the position and passes it by ref, and each physics step
 * writes it back to the transform. At the side borders the position is mirrored and the body and
 * hat turn around.
 */
using UnityEngine;

public class Player : MonoBehaviour 
{
	//“判断 控制器是否按下”的条件——grade2
	private bool trigger_ControllerClick;
	public void SetTriggerControllerClick_True()
	{
		trigger_ControllerClick = true;
	}//-------------------------------------
	
	//“判断 控制器是否按下”的条件——grade2
	private bool trigger_ControllerClick_AfterExhaust;
	public void SetTriggerControllerClick_True_AfterExhaust()
	{
		trigger_ControllerClick_AfterExhaust = true;
	}//-------------------------------------

	//玩家横向状态位,0静止,1跳,2飞,3死亡,4停止
	public int iState;


	
	//对象
	private GameObject gameObject_Player;
	private Transform transform_Player;
	private Transform transform_Hat;

	//sprite
	public SpriteRenderer spriteRenderer_Character;
	public SpriteRenderer spriteRenderer_Hat;
	
	//animation sprite
	public Sprite[] sprite_PlayerFrame;
	//动画当前帧
	private int currentFrameIndex = 0;

	//deltaTime
	private float deltaTime;

	
	//该玩家是否已经禁用
	private bool enabledPlayer = true;
	
	//是否禁用需要流畅的触发条件
	private Transform transform_Trigger;
	
	//死后位移的触发条件
	private bool trigger_Dead = true;


	//玩家manager引用
	public PlayerManager playerManager;
	
	//状态_纵向速度_最高速率
	private float fFlySpeedY = 13;
	
	//状态_纵向速度_弹跳高度
	private float fBounceSpeedY = 11.5f;

	//外力——始终作用的力——负（重力）
	private float fAccelerationG = -25;
	
	//移动的速度
	public Vector3 vector3_Velocity = new Vector3(7, 0, 0);
	
	//若死亡旋转的角度
	private Vector3 vector3_RotateAngles = new Vector3(0, 0, 500);

	//帽子
	Vector3 posHat = new Vector3(0, 0.7f, 0.01f);
	Quaternion quaternion_Y180 = Quaternion.Euler(0, 180, 0);




	public void ChangeDirection()
	{
		SetDirection_WhenStartMultiplayerMode();
	}//-------------------------------------------
	
	//停止流程
	public void Stop()
	{
		// A dead player keeps state 3, so Stop does not end the death tumble.
		if(iState != 3)
		{
			iState = 4;
		}

	}// 禁止改变“停止状态”-----------------------

	void Awake()
	{
		//对象
		gameObject_Player = gameObject;
		transform_Player = transform;
		transform_Hat = spriteRenderer_Hat.transform;
	}

	//初始化_OnStart
	public void Initialize_OnStart()
	{
		EventHelper.Instance.EventUpdateEvery100ms += PlayAnim;
	}

	private void PlayAnim()
	{
		// Frames advance only while running or flying.
		if(iState == 1 || iState == 2)
		{
			if(currentFrameIndex < sprite_PlayerFrame.Length - 1)
			{
				currentFrameIndex += 1;
			}
			else
			{
				currentFrameIndex = 0;
			}	
			spriteRenderer_Character.sprite = sprite_PlayerFrame[currentFrameIndex];
		}
	}
	

	//玩家每帧调用的行为
	public void OnUpdate(ref Vector3 _posPlayer, float _delatTime)
	{

		deltaTime = _delatTime;


		
		switch (iState) 
		{
			//Player移动状态机
		case 0://未开始
			
			break;
		case 1://grade1
			
			vector3_Velocity.y = 0;
			// The first tap both enters flight and is applied in the same step, because the
			// trigger is still set when PhysicalSimulate reads it.
			if(trigger_ControllerClick)
			{
				iState = 2;//状态机跳转
				
				// Touches the power bar only when GUI_Manager.Instance exists, the same test
				// PlayerManager uses to choose solo play.
				if(GUI_Manager.Instance != null)
				{
					GUI_Manager.Instance.powerBar.StartReduce();
				}
				PhysicalSimulate(ref _posPlayer);
			}
			break;
		case 2://grade2
			
			PhysicalSimulate(ref _posPlayer);
			break;
		case 3://死亡（掉下平台）
			
			if(enabledPlayer)
			{
				PhysicalSimulate_AfterDead(ref _posPlayer);//改变  人物k的速度
			}
			break;
		case 4://停止
			
			break;
		default:
			break;
		}


		//重置grade2的两个控制变量
		trigger_ControllerClick = false;
		trigger_ControllerClick_AfterExhaust = false;
		
		
	}//------------------------------------------

	private void PhysicalSimulate(ref Vector3 _posPlayer)
	{
		SetDirection(ref _posPlayer.x);//用于opposite状态的方向转换


		
		// A plain tap sets upward speed to 13, and an AfterExhaust tap only cancels falling. With
		// no tap, gravity adds -25 per second, so a 0.02 s step lowers speed by 0.5.
		if(trigger_ControllerClick)
		{	
			Sound_Helper.Instance.MakeSound_jump();
			
			vector3_Velocity.y = fFlySpeedY;//改变”飞行速度“
		}
		else if(trigger_ControllerClick_AfterExhaust)
		{
			Sound_Helper.Instance.MakeSound_jumpAfterExhaust();
			
			if(vector3_Velocity.y < 0)
			{
				vector3_Velocity.y = 0;//速度为0，自微小速度上升
			}
		}
		else
		{
			vector3_Velocity.y += fAccelerationG * deltaTime;//下落

		}
		
		
		
		_posPlayer.x += vector3_Velocity.x * deltaTime;
		_posPlayer.y += vector3_Velocity.y * deltaTime;
		
		transform_Player.position = _posPlayer;
	}//------------------------------------

	private void PhysicalSimulate_AfterDead(ref Vector3 _posPlayer)
	{

		// The first dead step reverses horizontal speed and launches upward at flight speed. Later
		// steps apply gravity and turn at the borders without mirroring the position. Both spin
		// the body 500 degrees per second.
		if(trigger_Dead)
		{
			trigger_Dead = false;
			vector3_Velocity.x = -vector3_Velocity.x;
			vector3_Velocity.y = fFlySpeedY;
			
			_posPlayer.x += vector3_Velocity.x * deltaTime;
			_posPlayer.y += vector3_Velocity.y * deltaTime;
			
			transform_Player.position = _posPlayer;
			transform_Player.Rotate(vector3_RotateAngles * deltaTime);
		}
		else
		{
			SetDirection_AfterDead(_posPlayer.x);
			
			vector3_Velocity.y += fAccelerationG * deltaTime;
			
			_posPlayer.x += vector3_Velocity.x * deltaTime;
			_posPlayer.y += vector3_Velocity.y * deltaTime;
			
			transform_Player.position = _posPlayer;
			transform_Player.Rotate(vector3_RotateAngles * deltaTime);
		}
		

	}//-------------------------------------------------------

	private void SetDirection(ref float _posPlayer_X)
	{
		//用于opposite状态的方向改变
		if(_posPlayer_X > Const.F_RIGHT_BORDER_FOR_CHARACTER)
		{
			vector3_Velocity.x = -7;
			
			// Mirrors the overshoot about 7.1, so 7.4 becomes 6.8; the hat's local z takes the
			// opposite sign to match the body turned about y.
			_posPlayer_X = 14.2f - _posPlayer_X;
			
			transform_Player.rotation = quaternion_Y180;

			posHat.z = 0.01f;
			transform_Hat.localPosition = posHat;
		}
		else if(_posPlayer_X < Const.F_LEFT_BORDER_FOR_CHARACTER)
		{
			vector3_Velocity.x = 7;
			
			_posPlayer_X = -14.2f - _posPlayer_X;
			
			transform_Player.rotation = Quaternion.identity;

			posHat.z = -0.01f;
			transform_Hat.localPosition = posHat;
		}
	}
	private void SetDirection_AfterDead(float _posPlayer_X)
	{
		if(_posPlayer_X > Const.F_RIGHT_BORDER_FOR_CHARACTER)
		{
			vector3_Velocity.x = -7;			
		}
		else if(_posPlayer_X < Const.F_LEFT_BORDER_FOR_CHARACTER)
		{
			vector3_Velocity.x = 7;			
		}
	}



	//修改方向参考值：偏移目标值的距离
	public void SetDirection_WhenCollideWithPlayer(float _horizontalDistance)
	{
		// A positive distance turns the player left, and zero or negative turns it right.
		if(_horizontalDistance > 0)
		{
			vector3_Velocity.x = -7;
			transform_Player.rotation = quaternion_Y180;
			posHat.z = 0.01f;
			transform_Hat.localPosition = posHat;
		}
		else
		{
			vector3_Velocity.x = 7;
			transform_Player.rotation = Quaternion.identity;
			posHat.z = -0.01f;
			transform_Hat.localPosition = posHat;
		}
	}//-----------------------------------------

	private void SetDirection_WhenStartMultiplayerMode()
	{
		// Reverses whatever the current direction is, so two calls restore the starting facing.
		vector3_Velocity.x = -vector3_Velocity.x;
		
		if(vector3_Velocity.x < 0)
		{
			transform_Player.rotation = quaternion_Y180;
			posHat.z = 0.01f;
			transform_Hat.localPosition = posHat;
		}
		else
		{
			transform_Player.rotation = Quaternion.identity;
			posHat.z = -0.01f;
			transform_Hat.localPosition = posHat;
		}
		


	}//---------------------------------

	//碰撞检测：玩家与怪@弹跳
	public void OnCollision_P2E_Bounce()
	{
		vector3_Velocity.y = fBounceSpeedY;
	}//---------------------------------

	//碰撞检测：玩家与怪@死亡
	public void OnCollision_P2E_Die()
	{
		iState = 3;//状态机跳转
	}//------------------------------------------

	//碰撞检测：玩家与怪@掉行动结束
	public void OnCollision_P2G(ref Vector3 _posPlayer)
	{
		// A landing counts only from flight, and it snaps y to -0.2, the ground height
		// PlayerManager uses for start positions.
		if(iState == 2)
		{
			iState = 1;//状态机跳转

			if(GUI_Manager.Instance != null)
			{
				GUI_Manager.Instance.powerBar.StopReduce();
				GUI_Manager.Instance.powerBar.Restore();//能力回满
			}

			//位置修正
			_posPlayer.y = -0.2f;
			transform_Player.position = _posPlayer;
		}
	}//-------------------------------------------------

	//碰撞检测：玩家与怪@死亡
	public void OnCollision_P2SB_Die()
	{
		iState = 3;//状态机跳转
	}//------------------------------------------

	//碰撞检测：玩家与掉落平台
	public void OnCollision_P2SB_SetActiveFalse()
	{
		// Clearing enabledPlayer also halts the death tumble in OnUpdate.
		gameObject_Player.SetActive(false);
		
		enabledPlayer = false;
	}//------------------------------------------
}
