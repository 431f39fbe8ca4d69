/*
 * Drifts a set of background clouds sideways and recycles each cloud upward once it drops below
 * the camera. All clouds hang under one container that moves right. Spawn places a cloud a random
 * step above the last one placed, which topCloudIndex tracks, so the clouds form a rising chain.
 * Initialize must run before OnUpdate, and Stop ends the drift.
 */
using UnityEngine;

public class CloudManager : MonoBehaviour 
{
	//背景云层容器
	public Transform transBG_CLOUDS;

	//背景云
	private Transform[] transCloud;

	//水平速度
	private Vector3 velocity = new Vector3(0.3f, 0, 0);

	//背景云坐标,当前坐标
	private Vector3 posBG_CLOUDS;
	private Vector3 posTopCloud;
	private Vector3 posCurrent;


	//下边界偏移
	private float bottomBorderOffset;



	//背景云新坐标
	private Vector3 posNew = new Vector3(0, 0, 9);

	//背景云上端云Index
	private int topCloudIndex = 0;

	//循环用中间变量
	private int i;

	//每个FixedUpdate中调用
	public void OnUpdate(float _camPosY, float _deltaTime)
	{
		transBG_CLOUDS.Translate(velocity * _deltaTime);


		MoveClouds(_camPosY);
	}//-----------------------------------------------------------------



	//初始化
	public void Initialize(Transform[] _transCloud, float _bottomBorderOffset)
	{
		bottomBorderOffset = _bottomBorderOffset;


		transCloud = _transCloud;
		// Seeds the chain: the first Spawn reads cloud 0 as the top cloud, so cloud 0 needs a
		// position before the loop starts.
		transCloud[0].position = new Vector3(Random.Range(Const.F_LEFT_BORDER_FOR_CLOUD, Const.F_RIGHT_BORDER_FOR_CLOUD), -7, 0);

		for(i = 0; i<transCloud.Length; i++)
		{
			transCloud[i].parent = transBG_CLOUDS;

			Spawn(i);
		}
	}//---------------------------------------------------

	//停止流程
	public void Stop()
	{
		velocity = Vector3.zero;
	}//---------------------------------------

	public void OnStageParallelMove(float _distanceY)
	{
		transBG_CLOUDS.Translate(0, _distanceY, 0);
	}


	/// <summary>
	/// When the container has drifted past 5000 in x, or sits 1000 below the camera, it jumps back
	/// and each cloud moves the opposite way, so cloud world positions stay put.
	/// </summary>
	public void ParallelMoveClouds(float _camPosY)
	{
		posBG_CLOUDS = transBG_CLOUDS.position;
		if(posBG_CLOUDS.x > 5000f)
		{
			transBG_CLOUDS.Translate(-10000f, 0, 0);
			for(i=0; i<transCloud.Length; i++)
			{			
				transCloud[i].Translate(10000f, 0, 0);
			}
		}

		if(posBG_CLOUDS.y < _camPosY-1000f)
		{
			transBG_CLOUDS.Translate(0, 2000f, 0);
			for(i=0; i<transCloud.Length; i++)
			{			
				transCloud[i].Translate(0, -2000f, 0);
			}
		}
	}//------------------------------------------------------
	


	private void Spawn(int _index)
	{		
		posTopCloud = transCloud[topCloudIndex].position;
		
		// Places the cloud 4 to 16.92 right of the top cloud; past the right border it wraps back
		// by 20.92, the same width MoveClouds uses.
		posNew.x = Random.Range(posTopCloud.x + 4, posTopCloud.x - 4 + 20.92f);
		if(posNew.x > Const.F_RIGHT_BORDER_FOR_CLOUD)
		{
			posNew.x -= 20.92f;
		}
		
		posNew.y = posTopCloud.y + Random.Range(Const.F_CLOUD_DISTANCE_MIN, Const.F_CLOUD_DISTANCE_MAX);
		
		transCloud[_index].position = posNew;
		topCloudIndex = _index;
	}//-------------------------------------------------


	private void MoveClouds(float _camPosY)
	{
		for(i = 0; i < transCloud.Length ; i++)
		{
			posCurrent = transCloud[i].position;
			

			if(posCurrent.x > Const.F_RIGHT_BORDER_FOR_CLOUD)
			{
				transCloud[i].Translate(-20.92f, 0, 0);
			}


			if(posCurrent.y < _camPosY + bottomBorderOffset)
			{
				Spawn(i);
			}
		}
	}//--------------------------------------------------
}
