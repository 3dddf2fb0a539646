/*
 * Drives the menu scene and the MyPrefab store through host commands and checks what they print,
 * the labels and active objects they leave, PlayerPrefs and static state. Each test runs on the
 * fresh host that the HostTest constructor starts, so the coin balance begins at 45000, and most
 * tests advance 0.05 s of game time before any click. Listeners added to the static ChangeCoin and
 * ChangeMusicSfx events are removed in finally blocks, because static events outlive each test's
 * host.
 */
using UnityEngine;
using Xunit;

public class CoinsTests : HostTest
{
	[Fact]
	public void Job08_CoinsAndCarsGoThroughTheEncryptedPrefs()
	{
		int told = 0;
		MyPrefab.ChangeCoin listener = coin => told = coin;
		MyPrefab._ChangeCoin += listener;
		try
		{
			Assert.Equal("45000\n", Do("call MyPrefab.getCoin"));
			// Traced: 45000 + 500 = 45500, and the listener must have seen that value. The bmw
			// purchase then leaves 500, so it cost 45000, and adding -100 takes the balance down
			// to 400.
			Assert.Equal("45500\n", Do("call MyPrefab.addCoin 500"));
			Assert.Equal(45500, told);
			Assert.Equal("False\nFalse\n", Do("call MyPrefab.purchaseCar golf", "call MyPrefab.isPurchaseCar golf"));
			Assert.Equal("True\n500\nTrue\n", Do("call MyPrefab.purchaseCar bmw", "call MyPrefab.getCoin", "call MyPrefab.isPurchaseCar bmw"));
			Assert.Equal("400\n", Do("call MyPrefab.addCoin -100"));
			Do("call MyPrefab.setActiveCar golf");
			Assert.Equal("golf\n", Do("call MyPrefab.getActiveCar"));
			// The pref key is the DESCryp form of act_carname, and the value stored under it must
			// differ from the plain name, so the active car is kept encrypted.
			Assert.NotEqual("golf", PlayerPrefs.GetString(byDes.DESCryp("act_carname")));
		}
		finally { MyPrefab._ChangeCoin -= listener; }
	}
}

public class MenuTests : HostTest
{
	[Fact]
	public void Job01_GarageCarShowsPriceAndStatsAndKeepsItsColour()
	{
		Do("run 0.05");
		Assert.Equal("45000", Text("garage/bmw/dpLabel"));
		Assert.Equal("DRIFT  %07", Text("garage/bmw/carInfo/driftMsh"));
		// Clicking a colour cube paints the body green and lowers that cube to y 0.02, while the
		// others stay at 0.048. Reloading menuV2 must bring back both the lowered cube and the
		// colour.
		Do("send colorCube2 OnMouseDown");
		Assert.Contains("material std_body RGBA(0, 255, 0, 255)", Do("show garage/bmw/body"));
		Assert.Equal(0.02f, Obj("colorCube2").transform.localPosition.y);
		Assert.Equal(0.048f, Obj("colorCube1").transform.localPosition.y);
		Do("load menuV2", "run 0.05");
		Assert.Equal(0.02f, Obj("colorCube2").transform.localPosition.y);
		Assert.Equal(0.048f, Obj("colorCube3").transform.localPosition.y);
		Assert.Contains("material std_body RGBA(0, 255, 0, 255)", Do("show garage/bmw/body"));
		Do("send colorSelButton OnClick");
		Assert.Equal(164, PlayerPrefs.GetInt("bmwG"));
		Assert.Equal(0, PlayerPrefs.GetInt("bmwXLC"));
	}

	[Fact]
	public void Job01_OnlyTheActiveCarIsPainted()
	{
		Do("run 0.05", "call MyPrefab.setActiveCar golf", "send colorCube3 OnMouseDown");
		Assert.Equal(Color.white, Get<GarageCar>("garage/bmw").std_body.color);
		Assert.Equal(255, PlayerPrefs.GetInt("bmwR"));
	}

	[Fact]
	public void Job02_CategoryOpensByStarsAndSavesTheChoice()
	{
		// Category items are numbered from 1, while the saved index counts from 0. The refused
		// click on item 2 leaves index 0. After 70 stars and a reload, the same click stores index
		// 1, shows SEMI PRO and sets the dp target to 2000.
		Do("run 0.05", "send categoriItem2 OnClick");
		Assert.True(Active("categoriItem2/lockItem"));
		Assert.False(Active("levelPanel"));
		Assert.Equal("0\n", Do("call MyPrefab.getCategorieIndex"));

		Do("call MyPrefab.addStars 70", "load menuV2", "run 0.05");
		Assert.True(Active("categoriItem2/unlockItem"));
		Do("send categoriItem2 OnClick");
		Assert.True(Active("levelPanel"));
		Assert.False(Active("categoriPanel"));
		Assert.Equal("SEMI PRO", Text("categoriCombo/lb"));
		Assert.Equal("1\n", Do("call MyPrefab.getCategorieIndex"));
		Assert.Equal(2000, MyPrefab.GetTargets().dp);
	}

	[Fact]
	public void Job03_LevelButtonLoadsItsTrackWhenOpen()
	{
		Do("run 0.05", "send categoriItem1 OnClick", "run 0.05");
		Assert.Equal("75:00", Text("thmButton1/timeLB"));
		Assert.True(Active("thmButton2/lockPanel"));
		Do("send thmButton2 OnClick", "run 0.1");
		Assert.Equal("menuV2", Application.loadedLevelName);

		// The click's output is joined with the later run's, so the pist_01 scene line is found
		// whichever of them prints it. In between, after 0.01 s, the loading slider must sit
		// strictly inside its range.
		string output = Do("send thmButton1 OnClick");
		Assert.Equal(1, MyPrefab.activeLevel);
		Assert.True(Active("Panel_Loading/panel"));
		Assert.False(Active("levelPanel"));
		Do("run 0.01");
		Assert.InRange(Get<UISlider>("Panel_Loading/procces").value, 0.01f, 0.99f);
		output += Do("run 0.05");
		Assert.Contains("scene pist_01", output);
	}

	[Fact]
	public void Job03_LevelStarsLightFromTheSavedResult()
	{
		// Two stars and a first play of level 1 come first, then addStarV2 records a result
		// directly. After a reload, level 2 is unlocked and the button shows star1 empty with
		// star2 and star3 lit.
		Do("call MyPrefab.addStars 2", "load menuV2", "run 0.05", "send categoriItem1 OnClick", "run 0.05", "send thmButton1 OnClick");
		MyPrefab.addStarV2(2, "50:00", "1600", "0");
		Do("load menuV2", "run 0.05", "send categoriItem1 OnClick", "run 0.05");
		Assert.False(Active("thmButton2/lockPanel"));
		Assert.Equal("star_empty", Get<UISprite>("thmButton1/star1").spriteName);
		Assert.Equal("star", Get<UISprite>("thmButton1/star2").spriteName);
		Assert.Equal("star", Get<UISprite>("thmButton1/star3").spriteName);
	}

	[Fact]
	public void Job04_ModePagesShowOnePanelOrTheMap()
	{
		Do("run 0.05", "send pagesModes Click_Racing");
		Assert.True(Active("pagesModes/Racing_Panel"));
		Assert.False(Active("pagesModes/Carrier_Panel"));
		Assert.False(Active("pagesModes/MapView"));
		Assert.True(Active("pagesModes/BackButton"));
		Do("send pagesModes Click_Online");
		Assert.False(Active("pagesModes/Racing_Panel"));
		Assert.True(Active("pagesModes/Online_Panel"));
		Do("send pagesModes Click_Back");
		Assert.True(Active("pagesModes/MapView"));
		Assert.False(Active("pagesModes/Online_Panel"));
		Assert.False(Active("pagesModes/BackButton"));
	}

	[Fact]
	public void Job05_SettingsSaveControlQualityShadowsFpsAndSound()
	{
		int changes = 0;
		// Counts raised ChangeMusicSfx events. Only clickMusic and clickSfx add to it, making 2;
		// the gyro, quality and FPS commands add nothing.
		setting.ChangeMusicSfx listener = () => changes++;
		setting._changeMusicSfx += listener;
		try
		{
			Do("run 0.05");
			Assert.True(Get<AmplifyColorEffect>("MainCamera").enabled);
			Do("send setting clickGyro");
			Assert.Equal(1f, Get<setting>("setting").gyroSelect.alpha);
			Assert.Equal(0.5f, Get<setting>("setting").touchSelect.alpha);
			Do("send setting changeQualityCombo Low");
			Assert.False(Get<AmplifyColorEffect>("MainCamera").enabled);
			Do("send setting changeFPSCombo 60");
			Assert.Equal(60, Application.targetFrameRate);
			Do("send setting clickMusic");
			Assert.True(Active("setting/music_off"));
			Assert.Equal(0, MyPrefab.getMusicState());
			Do("send setting clickSfx");
			Assert.Equal(0, MyPrefab.getSfxState());
			Assert.Equal(2, changes);

			Do("send onoffButton OnClick");
			Assert.Equal(0, PlayerPrefs.GetInt("MUSIC_BUTTON"));
			Assert.True(Active("onoffButton/OFF"));
			Assert.Equal(1, MyPrefab.getMusicState());

			// The shadow choice takes effect when pist_01 loads. None gives no shadows on the
			// directional light, and setRTS 0 gives hard ones.
			Do("send setting changeRTSCombo None", "load pist_01");
			Assert.Equal(LightShadows.None, Get<Light>("Directional light").shadows);
			Do("call MyPrefab.setRTS 0", "load pist_01");
			Assert.Equal(LightShadows.Hard, Get<Light>("Directional light").shadows);
		}
		finally { setting._changeMusicSfx -= listener; }
	}

	[Fact]
	public void Job07_TrackPurchaseTakesCoinsAndUnlocks()
	{
		Do("run 0.05");
		Assert.Equal("20000 DP", Text("BUYSCENE_ITEM/priceLB"));
		Assert.True(Active("BUYSCENE_ITEM/buyButton"));
		Assert.False(Active("BUYSCENE_ITEM/playButton"));
		Assert.Equal("True\n25000\n", Do("call MyPrefab.purchaseScene freestyle_01 20000", "call MyPrefab.getCoin"));
		Do("send BUYSCENE_ITEM RefreshState");
		Assert.True(Active("BUYSCENE_ITEM/playButton"));
		Assert.False(Active("BUYSCENE_ITEM/buyButton"));
	}

	[Fact]
	public void Job07_PurchasesRefuseWhenCoinsAreShort()
	{
		// 45000 - 30000 = 15000, which is below the 20000 track price. So the purchase returns
		// False, the balance stays 15000, the track stays invalid and the 45000 bmw is refused
		// too.
		Do("run 0.05", "call MyPrefab.addCoin -30000");
		Assert.Equal("False\n15000\nFalse\nFalse\n", Do("call MyPrefab.purchaseScene freestyle_01 20000", "call MyPrefab.getCoin", "call MyPrefab.isValidScene freestyle_01", "call MyPrefab.purchaseCar bmw"));
		Do("send BUYSCENE_ITEM RefreshState");
		Assert.True(Active("BUYSCENE_ITEM/buyButton"));
	}

	[Fact]
	public void Job11_MusicIsKeptAcrossLoadsAndDestroyedOnTheWayBack()
	{
		Do("run 0.05");
		// The same GamePlaySound object must survive the load of pist_01. The pause exit destroys
		// it, after which music == null holds, and the menu reached 0.25 s later holds a new one.
		GameObject music = GameObject.Find("GamePlaySound");
		Assert.True(music.GetComponent<AudioSource>().isPlaying);
		Do("load pist_01", "run 0.05");
		Assert.True(music == GameObject.Find("GamePlaySound"));
		Do("send pausePanel clickExit");
		Assert.True(music == null);
		Do("run 0.2", "run 0.05");
		Assert.Equal("menuV2", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("GamePlaySound"));
	}

	[Fact]
	public void Job11_MusicStaysOffWhenTurnedOff()
	{
		Do("call MyPrefab.setMusicState 0", "run 0.05");
		Assert.False(GameObject.Find("GamePlaySound").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void Job12_ShopItemShowsItsDataAndItsClickIsUnpaid()
	{
		// Of the space-separated arguments, $0.99, 5000 and coins become the price label, the dp
		// label and the texture name, and dp_5000 is the product the click bills. An unpaid
		// purchase leaves the balance at 45000.
		Do("run 0.05", "call shopItem.SetData $0.99 - 5000 dp_5000 coins");
		Assert.Equal("$0.99", Text("shopItem/price"));
		Assert.Equal("5000", Text("shopItem/dp"));
		Assert.Equal("coins", Get<UITexture>("shopItem/monyTexture").mainTexture.name);
		Assert.Equal("billing buy dp_5000: unpaid\n45000\n", Do("send shopItem OnClick", "call MyPrefab.getCoin"));
	}
}
