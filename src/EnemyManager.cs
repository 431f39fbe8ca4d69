/*
 * Moves enemies that bounce between the side borders and respawns each one higher up once it falls
 * below the camera. Positions live in an array the caller owns, and Enemy.OnUpdate writes each
 * move to both that array and the transform. posTopEnemy holds the height of the enemy placed
 * last, and each Spawn raises it by a fixed gap. A timed EventHelper event swaps their sprite
 * until Stop unsubscribes.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour 
{
	//怪物_数组
	public Enemy[] enemy;

	//下边界
	private float bottomBorderOffset;

	//怪物置顶的相对坐标
	private Vector3 posTopEnemy = new Vector3(0, 5.2f, 0);

	//动画素材
	public Sprite[] spriteAnimFrame;
	private int iCurrentFrameID = 0;

	//循环用中间变量
	private int i;



	void Start()
	{
		EventHelper.Instance.EventUpdateEvery120ms += PlayAnim;
	}

	private void PlayAnim()
	{
		// XOR with 1 toggles between frames 0 and 1, so only the first two sprites are shown.
		iCurrentFrameID = iCurrentFrameID ^ 1;

		for(i=0; i<enemy.Length; i++)
		{
			enemy[i].SetSprite(spriteAnimFrame[iCurrentFrameID]);
		}
	}


	public void Initialize(Transform[] _transEnemy, float _bottomBorderOffset)
	{
		bottomBorderOffset = _bottomBorderOffset;
		enemy = new Enemy[_transEnemy.Length];
		for(i=0; i<enemy.Length; i++)
		{
			enemy[i] = new Enemy();
			// posTopEnemy goes in by ref, so each Initialize raises the shared height; the first
			// enemy lands one gap above 5.2.
			enemy[i].Initialize(_transEnemy[i], ref posTopEnemy);
		}
	}//-------------------------------------------------------

	//每个FixedUpdate中调用
	public void OnUpdate(Vector3[] _posEnemy, float _camPosY, float _deltaTime)
	{
		for(i = 0; i < enemy.Length ; i++)
		{
			enemy[i].OnUpdate(ref _posEnemy[i], _deltaTime);

			

			if(_posEnemy[i].y < _camPosY + bottomBorderOffset)
			{
				enemy[i].Spawn(ref posTopEnemy);
			}
		}
	}//---------------------------------------------------
	
	//停止流程
	public void Stop()
	{
		EventHelper.Instance.EventUpdateEvery120ms -= PlayAnim;
		for(i=0; i<enemy.Length; i++)
		{
			enemy[i].Stop();
		}
	}//-----------------------------------------------

	
	public void OnStageParallelMove(float _distanceY)
	{
		posTopEnemy.y += _distanceY;
	}













	
	
	//怪物类
	public class Enemy
	{
		//怪物对象坐标
		private Transform trans;
		
		//怪物横向速度	
		private float speedX;
		
		//怪物纵向速度
		private float speedY;

		//sprite渲染器
		private SpriteRenderer spriteRenderer;
		
		//水平服从性
		private Vector3 localScale = new Vector3(1, 1, 0);
		
		
		public void Initialize(Transform _trans, ref Vector3 _posTopEnemy)
		{
			trans = _trans;
			spriteRenderer = trans.GetComponent<SpriteRenderer>();
			
			Spawn(ref _posTopEnemy);
		}
		
		
		
		public void OnUpdate(ref Vector3 _posCurrent, float _deltaTime)
		{
			_posCurrent.x += localScale.x * speedX * _deltaTime;
			_posCurrent.y += speedY * _deltaTime;


			
			if(_posCurrent.x > Const.F_RIGHT_BORDER_FOR_ENEMY)
			{
				localScale.x = -1;
				trans.localScale = localScale;
				
				// Mirrors the overshoot about 5.7, so 6.0 becomes 5.4; localScale.x also serves as
				// the direction sign in the x step above, so the flip reverses movement.
				_posCurrent.x = 11.4f - _posCurrent.x;
				
			}
			else if(_posCurrent.x < Const.F_LEFT_BORDER_FOR_ENEMY)
			{
				localScale.x = 1;
				trans.localScale = localScale;
				
				_posCurrent.x = -11.4f - _posCurrent.x;
			}
			
			
			trans.position = _posCurrent;


			//重力影响
			if(speedY < 0f)
			{
				if(speedY > -0.01f)
				{
					speedY = 0;
				}
				else
				{
					// A stomp sets -10, which lerps toward zero each step and snaps to zero once
					// it rises above -0.01.
					speedY = Mathf.Lerp(speedY, 0, _deltaTime * 5f);
				}
			}
		}//-----------------------------
		
		
		public void OnStomped()
		{
			speedY = -10;
		}
		
		
		public void Spawn(ref Vector3 _posTopEnemy)
		{
			_posTopEnemy.y += Const.F_ENEMY_DISTANCE;

			_posTopEnemy.x = Random.Range(Const.F_LEFT_BORDER_FOR_ENEMY, Const.F_RIGHT_BORDER_FOR_ENEMY);
			
			trans.position = _posTopEnemy;
			
			speedX = Random.Range(6.2f, 9.7f);
			speedY = 0;
			
			//是否向左
			if(Random.Range(0, 2) == 0)
			{
				// Flips the previous facing at random instead of setting it, so the new direction
				// depends on the last one.
				localScale.x = -localScale.x;
			}
			trans.localScale = localScale;
		}


		public void SetSprite(Sprite _sprite)
		{
			spriteRenderer.sprite = _sprite;
		}
		
		//停止流程
		public void Stop()
		{
			speedX = 0;
			speedY = 0;
		}
	}
}
