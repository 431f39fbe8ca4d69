/*
 * Builds small scenes in this process and checks single scripts against the stub engine. It covers
 * the level loader and its restart, click actions that need a DefaultPreviewButton, and SA_Label
 * and SA_StatusBar text. It also covers per-object materials in SA_Texture, XScaleModifayer, the
 * nine ScreenPlacement anchors and the _Test frame-rate text. Scene wipes the world through
 * World.Fresh, registers the built objects under a scene with a camera, and starts that scene.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ComponentTests
{
	/// <summary>A scene of the objects built here, with a camera at z -10 that sees 10 units high.</summary>
	static void Scene(Action build)
	{
		World.Fresh();
		Host.AddScene("Components", () =>
		{
			// The stub camera keeps orthographicSize 5 and the stub screen is 1080 by 1920, so the
			// view is 5.625 by 10 units around the origin.
			new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0f, 0f, -10f);
			build();
		});
		Host.Start("Components");
	}

	/// <summary>
	/// A square sprite of that many pixels; at the stub's 100 pixels per unit, 100 pixels make a
	/// sprite 1 unit wide.
	/// </summary>
	static GameObject Sprite(string name, float pixels)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<SpriteRenderer>().sprite = UnityEngine.Sprite.Create(null, new Rect(0f, 0f, pixels, pixels), new Vector2(0.5f, 0.5f));
		return go;
	}

	[Fact]
	public void TheLevelLoaderLoadsAndRestartsAndOutlivesTheLoad()
	{
		Scene(() => new GameObject("Loader").AddComponent<SALevelLoader>());
		Host.AddScene("Next", () => new GameObject("Next"));
		SALevelLoader loader = SALevelLoader.instance;
		GameObject first = World.Find("Main Camera");

		loader.LoadLevel("Next");
		Host.Frames(1);
		Assert.Equal("Next", Application.loadedLevelName);
		Assert.True(first == null);
		GameObject next = World.Find("Next");
		Assert.True(loader != null);

		// Restart reloads the current level, Next, so the Next object found afterwards is a new
		// one.
		loader.Restart();
		Host.Frames(1);
		Assert.Equal("Next", Application.loadedLevelName);
		Assert.True(next == null);
		Assert.NotNull(World.Find("Next"));
	}

	[Fact]
	public void ClickActionsLoadOpenOrSendOnlyThroughAPreviewButton()
	{
		Scene(() =>
		{
			GameObject load = new GameObject("Load", typeof(DefaultPreviewButton));
			load.AddComponent<SALoadedSceneOnClick>().levelName = "Next";
			GameObject url = new GameObject("Url", typeof(DefaultPreviewButton));
			url.AddComponent<SAOpenUrlOnClick>().url = "https://example.org/";
			GameObject bare = new GameObject("Bare");
			bare.AddComponent<SAOpenUrlOnClick>().url = "https://example.org/bare";
			GameObject receiver = new GameObject("Receiver", typeof(SceneReseter));
			foreach (string method in new[] { "Reset_SoloMode_And_MultiplayerMode", "NoSuchMethod" })
			{
				SASendMessageOnClick send = new GameObject(method, typeof(DefaultPreviewButton)).AddComponent<SASendMessageOnClick>();
				send.Reciver = receiver;
				send.MethodName = method;
			}
		});
		Host.AddScene("Next", () => new GameObject("Next"));

		Assert.Equal("open url: https://example.org/", World.Printed(() => Host.Click(World.Find("Url"))).Trim());
		// Bare has no DefaultPreviewButton, so Host.Click reports false and no URL is printed.
		Assert.Equal("", World.Printed(() => Assert.False(Host.Click(World.Find("Bare")))));

		// Clearing the flag first lets the unknown method show that it leaves the flag unset, and
		// the reset method show that it sets it.
		GUI_Manager._IS_FIRST_PLAY = false;
		Assert.Equal("", World.Printed(() => Host.Click(World.Find("NoSuchMethod"))));
		Assert.False(GUI_Manager._IS_FIRST_PLAY);
		Host.Click(World.Find("Reset_SoloMode_And_MultiplayerMode"));
		Assert.True(GUI_Manager._IS_FIRST_PLAY);

		Host.Click(World.Find("Load"));
		Host.Frames(1);
		Assert.Equal("Next", Application.loadedLevelName);
	}

	[Fact]
	public void LabelsAndTheStatusBarReadTheFirstTextAndWriteAll()
	{
		Scene(() => { });
		// With no status bar in the scene, writing is ignored and reading gives the empty string.
		SA_StatusBar.text = "ignored";
		Assert.Equal(string.Empty, SA_StatusBar.text);

		Scene(() =>
		{
			GameObject label = new GameObject("Label", typeof(SA_Label));
			foreach (string line in new[] { "one", "two" })
			{
				GameObject child = new GameObject(line, typeof(TextMesh));
				child.transform.SetParent(label.transform);
				child.GetComponent<TextMesh>().text = line;
			}
			SA_StatusBar bar = new GameObject("StatusBar").AddComponent<SA_StatusBar>();
			bar.title = new GameObject("Title").AddComponent<TextMesh>();
			bar.shadow = new GameObject("Shadow").AddComponent<TextMesh>();
			bar.title.text = "ready";
		});
		SA_Label sa = World.Find("Label").GetComponent<SA_Label>();
		Assert.Equal("one", sa.text);
		// Writing reaches every child TextMesh, the second one included, although reading returned
		// only the first.
		sa.text = "both";
		Assert.Equal("both", World.Find("two").GetComponent<TextMesh>().text);

		Assert.Equal("ready", SA_StatusBar.text);
		SA_StatusBar.text = "done";
		Assert.Equal("done", World.Find("Shadow").GetComponent<TextMesh>().text);
		Assert.Equal("done", SA_StatusBar.text);
	}

	[Fact]
	public void EachTexturedObjectGetsItsOwnMaterial()
	{
		Material shared = new Material(null);
		Scene(() =>
		{
			foreach (string name in new[] { "A", "B" })
			{
				GameObject go = new GameObject(name, typeof(SpriteRenderer), typeof(SA_Texture));
				go.GetComponent<Renderer>().material = shared;
			}
		});
		Texture2D texture = new Texture2D(2, 2, TextureFormat.RGB24, false);
		// Setting A's texture leaves B and the shared material untouched, so A must hold a
		// material of its own.
		World.Find("A").GetComponent<SA_Texture>().texture = texture;
		Assert.Same(texture, World.Find("A").GetComponent<SA_Texture>().texture);
		Assert.Null(World.Find("B").GetComponent<SA_Texture>().texture);
		Assert.Null(shared.mainTexture);
	}

	[Fact]
	public void XScaleFitsAShareOfTheScreenWidth()
	{
		Scene(() =>
		{
			Sprite("Wide", 100).AddComponent<XScaleModifayer>();
			Sprite("Once", 100).AddComponent<XScaleModifayer>().calulateStartOnly = true;
			XScaleModifayer small = Sprite("Small", 20).AddComponent<XScaleModifayer>();
			small.scaleDownOnly = true;
			small.calulateStartOnly = true;
		});
		// The view is 2 × 5 × 1080 / 1920 = 5.625 units wide, so scaling the 1-unit sprite to
		// 108/192 = 0.5625 makes it a tenth of the view. The 20-pixel sprite would need about 2.8
		// to match, which scaleDownOnly refuses, so it stays at 1.
		Assert.Equal(108f / 192f, World.Find("Wide").transform.localScale.x, 0.001f);
		Assert.Equal(1f, World.Find("Small").transform.localScale.x);

		// After a reset, Wide is recalculated on the next frame, while Once, sized at start only,
		// keeps 1.
		World.Find("Wide").transform.localScale = Vector3.one;
		World.Find("Once").transform.localScale = Vector3.one;
		Host.Frames(1);
		Assert.Equal(108f / 192f, World.Find("Wide").transform.localScale.x, 0.001f);
		Assert.Equal(1f, World.Find("Once").transform.localScale.x);
	}

	[Fact]
	public void ScreenPlacementPutsObjectsAtTheNineAnchorsWithInwardOffsetsAndTheirDepth()
	{
		Scene(() => new GameObject("Target").transform.position = new Vector3(0f, 0f, 3f));
		Transform target = World.Find("Target").transform;
		Vector2 offset = new Vector2(108f, 192f);
		// 108 pixels is a tenth of the 1080-pixel width, 0.1 × 5.625 = 0.5625 units, and 192
		// pixels a tenth of the height, 1 unit. Left and right anchors move inward by dx, upper
		// and lower ones by dy. The middle column shifts right and the middle row down.
		float halfWidth = 5f * 1080f / 1920f, dx = 108f / 1080f * 2f * halfWidth, dy = 1f;
		foreach (var (anchor, x, y) in new[]
		{
			(ScreenPosition.UpperLeft, -halfWidth + dx, 5f - dy), (ScreenPosition.UpperMiddle, dx, 5f - dy), (ScreenPosition.UpperRight, halfWidth - dx, 5f - dy),
			(ScreenPosition.Left, -halfWidth + dx, -dy), (ScreenPosition.Middle, dx, -dy), (ScreenPosition.Right, halfWidth - dx, -dy),
			(ScreenPosition.LowerLeft, -halfWidth + dx, -5f + dy), (ScreenPosition.LowerMiddle, dx, -5f + dy), (ScreenPosition.LowerRight, halfWidth - dx, -5f + dy)
		})
		{
			target.ScreenPlacement(anchor, offset);
			Assert.Equal(x, target.position.x, 0.001f);
			Assert.Equal(y, target.position.y, 0.001f);
			Assert.Equal(3f, target.position.z, 0.001f);
		}
		// The overload taking a camera adds no offset, so the object sits exactly on the
		// lower-left corner, (-2.8125, -5).
		target.gameObject.ScreenPlacement(ScreenPosition.LowerLeft, Camera.main);
		Assert.Equal(-halfWidth, target.position.x, 0.001f);
		Assert.Equal(-5f, target.position.y, 0.001f);
	}

	[Fact]
	public void TheFpsHarnessWritesTheRateEvery300Frames()
	{
		Scene(() => new GameObject("Fps").AddComponent<_Test>().text = new GameObject("Text", typeof(RectTransform)).AddComponent<Text>());
		Text text = World.Find("Text").GetComponent<Text>();
		// No rate is written in the first 300 frames; two frames later one is.
		Host.Frames(300);
		Assert.Null(text.text);
		Host.Frames(2);
		// The expected rate is 60 × 300 / 301 ≈ 59.80, within 0.2. At targetFrameRate 30 the
		// stub's Time advances 1/30 s per frame, so the rate becomes 30 × 300 / 301 ≈ 29.90.
		Assert.Equal(60f * 300f / 301f, float.Parse(text.text, CultureInfo.InvariantCulture), 0.2f);
		Application.targetFrameRate = 30;
		Host.Frames(301);
		Assert.Equal(30f * 300f / 301f, float.Parse(text.text, CultureInfo.InvariantCulture), 0.2f);
	}
}
