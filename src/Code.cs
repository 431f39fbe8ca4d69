/*
 * Keeps an integer as two copies, one masked with key1 and one with key2, and accepts a value only
 * when both copies unmask to the same number. Any mismatch reads as zero. Each instance also holds
 * a masked upper limit that caps every addition, and the static helpers apply the same scheme to a
 * pair of PlayerPrefs entries.
 */
using UnityEngine;
using UnityEngine.UI;				// for Text
using System.IO;					// for File

/// <summary>
/// specifically for integer
/// 01/31/2015
/// </summary>
public class Code
{
	public int code1{ get; private set; }
	public int code2{ get; private set; }

	public const int key1 = 1401629141;
	public const int key2 = 933881750;
	
	public const int zeroCode1 = key1;
	public const int zeroCode2 = key2;

    private int limitCode1;
    private int limitCode2; 
	
	public Code(int _code1, int _code2, int _limit)
	{
        // limitCode1 is the limit masked with key1, and limitCode2 works out to the limit masked
        // with key2, so copying both into code1 and code2 stores exactly the limit.
        limitCode1 = _limit ^ key1;
        _limit = 0;
        limitCode2 = limitCode1 ^ key1 ^ key2;

        // The pair is kept only when both halves decode to the same value and that value is no
        // greater than the limit; otherwise the instance starts at zero.
        if ((_code1 ^ key1) == (_code2 ^ key2) && (_code1 ^ key1) <= (limitCode1 ^ key1))
        {
            this.code1 = _code1;
            this.code2 = _code2;
        }
        else
        {
            this.code1 = key1;
            this.code2 = key2;
        }
    }
	
	public Code(int _limit)
	{
        limitCode1 = _limit ^ key1;
        _limit = 0;
        limitCode2 = limitCode1 ^ key1 ^ key2;

        this.code1 = key1;
        this.code2 = key2;
    }

    /// <returns> returns 0 if illegal </returns>
    public static int GetValueOfCode(int _code1, int _code2)
    {
        if ((_code1 ^ key1) == (_code2 ^ key2))
        {
            return _code1 ^ key1;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// add value to PlayerPrefs
    /// </summary>
    /// <param name="_delta"></param>
    /// <param name="_keyCode1"></param>
    /// <param name="_keyCode2"></param>
    public static void AddValueToPlayerPrefs(int _delta, int _limit, string _keyCode1, string _keyCode2)
    {
        // A missing key defaults to the zero encoding, so a fresh entry reads as 0.
        int temp_Code1 = PlayerPrefs.GetInt(_keyCode1, key1);
        int temp_Code2 = PlayerPrefs.GetInt(_keyCode2, key2);

        if ((temp_Code1 ^ key1) != (temp_Code2 ^ key2))
        {
            temp_Code1 = Code.key1;
            temp_Code2 = Code.key2;
        }

        // Example: stored 5, delta 3 and limit 10 give 8. From 8, adding 3 gives 11, which is not
        // below 10, so 10 is stored.
        if ((temp_Code1 ^ key1) + _delta < _limit)
        {
            temp_Code1 = ((temp_Code1 ^ key1) + _delta) ^ Code.key1;
            temp_Code2 = ((temp_Code2 ^ key2) + _delta) ^ Code.key2;
        }
        else
        {
            temp_Code1 = _limit ^ Code.key1;
            temp_Code2 = _limit ^ Code.key2;
        }

        _limit = 0;
        _delta = 0;

        PlayerPrefs.SetInt(_keyCode1, temp_Code1);
        PlayerPrefs.SetInt(_keyCode2, temp_Code2);
    }
	
	public int GetValue()
	{
        // A mismatched pair both returns 0 and resets the fields to the zero encoding.
        if ((this.code1 ^ key1) == (this.code2 ^ key2))
		{
            return this.code1 ^ key1;
		}
		else
		{
            this.code1 = key1;
            this.code2 = key2;
            return 0;
		}
	}
	
	public void SetValueZero()
	{
        this.code1 = key1;
        this.code2 = key2;
    }
	
	public void SetValue(Code _code)
	{
		this.code1 = _code.code1;
        this.code2 = _code.code2;
    }
	
	public void AddOne()
	{
        // An increment that would reach or pass the limit clamps the value to the limit itself.
        if ((this.code1 ^ key1) + 1 < (this.limitCode1 ^ key1))
		{
            this.code1 = ((this.code1 ^ key1) + 1) ^ key1;
            this.code2 = ((this.code2 ^ key2) + 1) ^ key2;
        }
		else
		{
            this.code1 = this.limitCode1;
            this.code2 = this.limitCode2;
        }
	}
	
	public void AddValue(int _deltaValue)
	{
        if ((this.code1 ^ key1) + _deltaValue < (this.limitCode1 ^ key1))
		{
            this.code1 = ((this.code1 ^ key1) + _deltaValue) ^ key1;
            this.code2 = ((this.code2 ^ key2) + _deltaValue) ^ key2;
        }
		else
		{
            this.code1 = this.limitCode1;
            this.code2 = this.limitCode2;
        }

        _deltaValue = 0;
	}

    public void AddValueByCode(int _code1, int _code2)
    {
        // A mismatched incoming pair is ignored, and the current value is left as it is.
        if ((_code1 ^ Code.key1) != (_code2 ^ Code.key2))
        {
            return;
        }

        if ((this.code1 ^ key1) + (_code1 ^ key1) < (this.limitCode1 ^ key1))
        {
            this.code1 = ((this.code1 ^ key1) + (_code1 ^ key1)) ^ key1;
            this.code2 = ((this.code2 ^ key2) + (_code2 ^ key2)) ^ key2;
        }
        else
        {
            this.code1 = this.limitCode1;
            this.code2 = this.limitCode2;
        }
    }
}// class
