/*
 * Shows a frame rate in text and holds a loop-timing helper. Update counts frames and PrintFPS
 * shows the rate, while Test times two loops and logs the difference.
 */
using UnityEngine;
using UnityEngine.UI;
	
public class _Test : MonoBehaviour {
	public int loopCount = 10000;

	public Text text;

	private float startTime;
	private float endTime;

	void Func () {

	}
	
	// 打印方法(FPS)
	void PrintFPS()
	{
		endTime = Time.timeSinceLevelLoad;			//得到当前的时间
		// Divides the frames counted since the last print by the elapsed seconds; for example, 300
		// frames over 5 s shows 60.
		text.text = (frameCount / (endTime - startTime)).ToString ();
		startTime = endTime;
		frameCount = 0;
	}



	int i;
	void Start_ExperimentalGroup()
	{
		i = 0;
		while (i < loopCount) {
			i++;
		}
	}
	
	int j;
	void Start_ControlGroup()
	{
		i = 0;
		while (i < loopCount) {
			i++;
		}
	}

	int k;
	void Start()
	{
	}

	private int frameCount;
	private void Update()
	{
		// After 300 counted frames, the next frame prints and resets instead of counting.
		if (frameCount < 300) {
			frameCount ++;
		} else {
			PrintFPS ();
		}

		if (Input.GetKeyUp(KeyCode.Y)) 
		{
		}

		if (Input.GetKeyUp(KeyCode.U)) 
		{
		}
	}

	void Test()
	{
		float s = Time.realtimeSinceStartup;
		Start_ExperimentalGroup ();
		float _experimentalGroupTime = Time.realtimeSinceStartup - s;
		
		s = Time.realtimeSinceStartup;
		Start_ControlGroup ();
		float _controlGroupTime = Time.realtimeSinceStartup - s;
		
		float _sumTime = _experimentalGroupTime + _controlGroupTime;
		// Subtracting the control loop's time leaves the cost of the tested work, which is then
		// divided by loopCount to give milliseconds per run.
		float _pureTime = _experimentalGroupTime - _controlGroupTime;
		float _times = loopCount / _pureTime;
		float _singleFucTime = _pureTime / loopCount * 1000f;
		Debug.Log ("测试耗时 " + _sumTime + " 秒，执行 " + loopCount.ToString() + " 次耗时 " + _pureTime.ToString () + " 秒，\n执行速度为 " + _times.ToString() + " 次／秒，每次次耗时 " + _singleFucTime.ToString() + " 毫秒");
	}

}
