/*
 * Checks Code, which holds an integer as the pair code1 and code2 under an upper limit. The value
 * comes back from its pair, while a pair with one bit flipped, or read under a limit below its
 * value, gives 0. Additions stop at the limit, and AddValueToPlayerPrefs adds to a pair kept under
 * two PlayerPrefs keys in a new temporary folder.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class CodeTests
{
	[Fact]
	public void KeepsAValueAndRefusesATamperedOne()
	{
		Code code = new Code(10000);
		code.AddValue(41);
		code.AddOne();
		Assert.Equal(42, code.GetValue());
		Assert.Equal(42, new Code(code.code1, code.code2, 10000).GetValue());

		Assert.Equal(0, Code.GetValueOfCode(code.code1, code.code2 ^ 1));
		Assert.Equal(0, new Code(code.code1 ^ 4, code.code2, 10000).GetValue());
		Assert.Equal(0, new Code(code.code1, code.code2, 41).GetValue());

		// Decoding the flipped pair gives 0, so adding it leaves 42.
		code.AddValueByCode(code.code1 ^ 2, code.code2);
		Assert.Equal(42, code.GetValue());
	}

	[Fact]
	public void AdditionsStopAtTheLimit()
	{
		Code code = new Code(100);
		code.AddValue(99);
		Assert.Equal(99, code.GetValue());
		code.AddOne();
		Assert.Equal(100, code.GetValue());
		code.AddValue(5);
		Assert.Equal(100, code.GetValue());
		Code other = new Code(100);
		other.AddValue(60);
		// Adding its own pair would double 60 to 120; the limit of 100 holds it at 100.
		other.AddValueByCode(other.code1, other.code2);
		Assert.Equal(100, other.GetValue());
	}

	[Fact]
	public void AddsToAPairKeptInPlayerPrefs()
	{
		string folder = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N"));
		Host.DataPath = folder;
		Code.AddValueToPlayerPrefs(500, 99999999, "Code1_Coin", "Code2_Coin");
		Code.AddValueToPlayerPrefs(250, 99999999, "Code1_Coin", "Code2_Coin");
		Assert.Equal(750, Code.GetValueOfCode(PlayerPrefs.GetInt("Code1_Coin"), PlayerPrefs.GetInt("Code2_Coin")));

		// A broken stored pair counts as 0, so the next addition leaves just 10.
		PlayerPrefs.SetInt("Code2_Coin", 7);
		Code.AddValueToPlayerPrefs(10, 99999999, "Code1_Coin", "Code2_Coin");
		Assert.Equal(10, Code.GetValueOfCode(PlayerPrefs.GetInt("Code1_Coin"), PlayerPrefs.GetInt("Code2_Coin")));

		Code.AddValueToPlayerPrefs(200, 100, "Code1_Coin", "Code2_Coin");
		Host.DataPath = folder;
		Assert.Equal(100, Code.GetValueOfCode(PlayerPrefs.GetInt("Code1_Coin"), PlayerPrefs.GetInt("Code2_Coin")));
		Directory.Delete(folder, true);
	}
}
