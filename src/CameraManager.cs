/*
 * Sizes the orthographic camera to the screen shape and shifts its container so the screen bottom
 * sits between -8.5 and -4.2. On each fixed step it then eases the camera up toward the highest
 * player, and it never moves it down. The caller keeps the camera y and passes it by ref, so the
 * eased value carries over between calls.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour 
{
	public static CameraManager Instance;

	//是否变色
	public bool isColorChanged = false;

	//相机的y轴速度
	private float ySmooth = 1.5f;

	//相机坐标
	private Vector3 targetPos = new Vector3(0,0,-10);

	//相机容器层
	public Transform transCam;

	//最高的角色y轴的值
	private float maxPlayerPosY;

	//循环用中间变量
	private int i;


	
	public void Initialize_OnAwake()
	{
		Instance = this;


		// Fixes the visible width at 16 units; a 1080x1920 screen gives a half-height of about
		// 14.22.
		Camera.main.orthographicSize = 16f * Screen.height / Screen.width / 2f;

		float screenBottomY = Camera.main.ViewportToWorldPoint(Vector3.zero).y;
		if(screenBottomY < -8.5f)
		{
			transCam.Translate(0, -8.5f - screenBottomY, 0);
		}
		else if(screenBottomY > -4.2f)
		{
			transCam.Translate(0, -4.2f - screenBottomY, 0);
		}


		
	}

	//每个FixedUpdate中调用
	public void OnUpdate(ref float _camPosY, Vector3[] _posPlayer, float _deltaTime)
	{


		maxPlayerPosY = _posPlayer[0].y;
		for(i=1; i < _posPlayer.Length; i++)
		{
			if(_posPlayer[i].y > maxPlayerPosY)
			{
				maxPlayerPosY = _posPlayer[i].y;
			}

		}


		if(maxPlayerPosY > _camPosY)
		{
			_camPosY = Mathf.Lerp(_camPosY, maxPlayerPosY, ySmooth * _deltaTime);


			targetPos.y = _camPosY;
			transCam.position = targetPos;
		}



	}//-----------------------------------------
}
