/*
 * Keeps a pool of five coins that are laid out in patterns above the camera, animated together and
 * hidden when collected. Initialize builds the pool and returns the shared position array. Spawn
 * raises the spawn height and picks a pattern that grows through five levels as the height rises.
 * SetCoinMatrix lays that pattern out and clears the matching StageManager.disabledCoin flags.
 * After OnVsModeStart destroys the pool, OnFixedUpdate returns at once.
 */
using UnityEngine;

public class CoinManager : MonoBehaviour 
{
	//金币容器层
	public StageManager managerStage;

	//金币
	public Transform prefabCoin;

	//金币
	private Transform[] transCoin = new Transform[5];

	//金币坐标
	private Vector3[] pos = new Vector3[5];

	//生成金币的初始坐标
	private Vector3 posSpawn = new Vector3(0, 0, 1);

	//生成金币的距离范围下限
	private int spawnDistanceMin = 36;

	//生成金币的距离范围上限
	private int spawnDistanceMax = 51;

	//生成金币的边界,左边界
	private int spawnBorderLeft = -7;

	//生成金币的边界,右边界
	private int spawnBorderRight = 8;


	//是否完成FixedUpdate
	private bool isFixedUpdateDisabled = false;

	//下边界
	private float bottomBorderOffset;

	//金币动画
	public Sprite[] spriteAnimFrame;

	//动画需要的计时器
	private int iAnimTimer = 0;

	//当前动画帧
	private int currentFrameIndex = 0;

	//当前获得的级别
	private int level = 1;

	//循环中间变量
	private int i;
	private int j;

	//循环中间变量
	private int coinID;

	//系数矩阵
	private float[] levelPosY = {0, 141.2f, 277.2f, 413.2f, 549.2f};//差了本身高度 - 1

	private bool[,] coinMatrix_1 = new bool[,]{{true}};


	private bool[,] coinMatrix_2 = new bool[,]{{true, false, true}};

	private bool[,] coinMatrix_3 ={{false, true, false},
									{true, false, true}};

	private bool[,] coinMatrix_4 ={{false, true, false},
									{true, false, true},
									{false, true, false}};

	private bool[,] coinMatrix_5 ={{true, false, true},
									{false, true, false},
									{true, false, true}};


	//金币的 spriteRenderer
	private SpriteRenderer[] spriteRenderer = new SpriteRenderer[5];

	//循环动画的空帧数
	private int iSpaceTimer = 27;

	//动画换图片注意事项：换图片是一次性动作，且不会自己关闭
	//动画帧间隔时间——相当于播放的速度
	private int iFrameDeltaTime = 6;




	public Vector3[] Initialize(float _bottomBorderOffset)
	{
		//根据屏幕比例算生成距离下限
		float temp = 16f * Screen.height / Screen.width;
		// Pushes the first row beyond one screen height plus 4.5; on a 1080x2340 screen temp is
		// about 34.67, so the range becomes 40 to 55.
		if(temp + 4.5f > spawnDistanceMin)
		{
			spawnDistanceMin = Mathf.CeilToInt(temp + 4.5f);
			spawnDistanceMax = spawnDistanceMin + 15;
		}



		bottomBorderOffset = _bottomBorderOffset;
		for (i = 0; i < transCoin.Length; i++) 
		{
			transCoin[i] = Instantiate(prefabCoin, Vector3.zero, Quaternion.identity) as Transform;
			spriteRenderer[i] = transCoin[i].GetComponent<SpriteRenderer>();
			spriteRenderer[i].enabled = false;
			pos[i] = transCoin[i].position;
		}
		return pos;
	}//-------------------------------------------------------

	//每个FixedUpdate中调用
	public void OnFixedUpdate(float _camPosY)
	{
		if(isFixedUpdateDisabled)
		{
			return;
		}


		// Holds for 27 steps, then shows each frame for 7 steps, because the timer counts from 0
		// to 6 before it advances; after the last frame it wraps to frame 0 and the pause starts
		// again.
		if(iSpaceTimer > 0)
		{
			iSpaceTimer -= 1;
		}
		else if(iAnimTimer < iFrameDeltaTime)
		{
			iAnimTimer += 1;
		}
		else
		{
			iAnimTimer = 0;
			if(currentFrameIndex < spriteAnimFrame.Length - 1)
			{
				currentFrameIndex += 1;
			}
			else
			{
				currentFrameIndex = 0;
				iSpaceTimer = 27;//为防止在金币出来之前避免动画空转，需要初始化计时器
			}

			for(i=0; i<spriteRenderer.Length; i++)
			{
				spriteRenderer[i].sprite = spriteAnimFrame[currentFrameIndex];
			}
		}


		// Spawning is checked on every step, the idle pause included.
		if(posSpawn.y < _camPosY + bottomBorderOffset)
		{
			Spawn();
		}
	}//-----------------------------------------------------------

	public void OnVsModeStart()
	{
		isFixedUpdateDisabled = true;

		for (i = 0; i < transCoin.Length; i++) 
		{
			Destroy(transCoin[i].gameObject);
		}
		spriteRenderer = new SpriteRenderer[0];
		transCoin = new Transform[0];
		pos = new Vector3[0];
	}


	//碰撞检测:玩家与金币
	public void OnCollision_P2C(int _index)
	{


		// The index is a pool slot; the coin keeps its position until a later spawn reuses the
		// slot.
		managerStage.disabledCoin[_index] = true;
		spriteRenderer[_index].enabled = false;
	}//---------------------------------------------------



	public void OnStageParallelMove(float _distanceY)
	{
		posSpawn.y += _distanceY;
		for(i=0; i<transCoin.Length; i++)
		{
			pos[i].y += _distanceY;
			transCoin[i].position = pos[i];
		}
	}
	

	public Vector3[] GetPos()
	{
		return pos;
	}//**************************************************


	
	private void Spawn()
	{
		// Floor plus 0.05 sets each spawn height 0.05 above a whole unit. A spawn gains at most
		// one level, for example a height of 150.05 at level 1 passes 141.2 and moves to level 2.
		posSpawn.y = 0.05f + Mathf.Floor(posSpawn.y + Random.Range(spawnDistanceMin, spawnDistanceMax));
		if(level < 5)
		{
			if(posSpawn.y > levelPosY[level])
			{
				level += 1;
			}
		}


		switch(level)
		{
		case 1:
			SetCoinMatrix(coinMatrix_1);
			break;
		case 2:
			SetCoinMatrix(coinMatrix_2);
			break;
		case 3:
			SetCoinMatrix(coinMatrix_3);
			break;
		case 4:
			SetCoinMatrix(coinMatrix_4);
			break;
		case 5:
			SetCoinMatrix(coinMatrix_5);
			break;
		default:
			SetCoinMatrix(coinMatrix_5);
			break;
		}

	}//-------------------------------------------------------
	



	private void SetCoinMatrix(bool[,] _coinMatrix)
	{
		// Integer Random.Range excludes its upper bound, so a three-wide pattern starts between -7
		// and 5 and its right column ends at 7 or less.
		posSpawn.x = Random.Range(spawnBorderLeft, spawnBorderRight - (_coinMatrix.GetLength(1)-1));
		
		coinID = 0;
		for(i=0; i<_coinMatrix.GetLength(0); i++)
		{
			for(j=0; j<_coinMatrix.GetLength(1); j++)
			{
				if(_coinMatrix[i, j] == true)
				{
					// Rows step down one unit from the spawn height, and slots fill from 0 in
					// row-major order, one slot for each true cell.
					pos[coinID].Set(posSpawn.x + j, posSpawn.y + i * (-1), 1);
					transCoin[coinID].position = pos[coinID];

					managerStage.disabledCoin[coinID] = false;					
					
					spriteRenderer[coinID].enabled = true;
					coinID += 1;
				}
			}
		}
	}
}
