/*
 * Drives the online scenes through the shared test host with text commands, then checks the
 * labels, panels, coins and the network lines written to the output. Do runs the commands in order
 * and returns their combined output, which the assertions search for lines such as "rtm send
 * RELIABLE ...". Text, Active, Obj and Get read the scene state afterwards. The opponent and its
 * packets are simulated with the opponent and peer commands. Match is the shared setup, so the
 * finish tests start with a race already running against one opponent.
 */
using UnityEngine;
using Xunit;

public class OnlineTests : HostTest
{
	[Fact]
	public void Job09_SignInShowsThePlayersName()
	{
		Do("signin Alice", "run 0.05");
		Assert.Equal("Alice", Text("LoginManager/userNameLB"));
		// The name label is read again after loading the menu scene, so the signed-in name has to
		// survive a scene change.
		Do("load menuV2", "run 0.05");
		Assert.Equal("Alice", Text("LoginManager/userNameLB"));
	}

	[Fact]
	public void Job09_FailedSignInShowsTheErrorCode()
	{
		// A failed sign-in should report its error code in an Android message and leave the name
		// label empty, not filled with a stale name.
		Assert.Contains("AndroidMessage Error Login: Error Code : SIGN_IN_FAILED", Do("signin fail", "run 0.05"));
		Assert.Equal("", Text("LoginManager/userNameLB"));
	}

	/// <summary>online_01 from the lobby to the race: sign in, quick match, the opponent and its car packet.</summary>
	string Match()
	{
		// The order matters here. The client connects before quick match, and the opponent joins
		// before the three-second run in which the local car packet goes out. The peer car packet
		// comes last and builds the ghost car.
		return Do("load online_01", "run 0.05", "signin Alice", "send ONLINE_MANAGER Click_OnConnect", "send ONLINE_MANAGER Click_QuickMatch", "run 0.05",
			"opponent Rival", "run 0.1", "run 3", "peer i:golf:255_0_0", "run 0.05");
	}

	[Fact]
	public void Job28_OnlineLobbyMatchesAndStartsTheRace()
	{
		// Before connecting, only the online panel is shown; the RTM panel appears once the
		// connect click has gone through.
		Do("load online_01", "run 0.05");
		Assert.True(Active("ONLINEPanel/OnlinePanel"));
		Assert.False(Active("ONLINEPanel/RTMPanel"));
		Do("signin Alice", "send ONLINE_MANAGER Click_OnConnect");
		Assert.Equal("Alice", Text("ONLINEPanel/userNameLB"));
		Assert.True(Active("ONLINEPanel/RTMPanel"));
		// Quick match asks for variant 1, then locks the match button and shows the loader until
		// an opponent joins.
		Assert.Contains("rtm find match variant 1", Do("send ONLINE_MANAGER Click_QuickMatch", "run 0.05"));
		Assert.False(Get<BoxCollider>("ONLINEPanel/matchButton").enabled);
		Assert.True(Active("ONLINEPanel/waitLoader"));
		Assert.Equal("ROOM STATUS AUTO MATCHING", Text("ONLINEPanel/statusLB"));
		Do("opponent Rival", "run 0.1");
		Assert.Equal("READY...", Text("ONLINEPanel/statusLB"));
		Assert.Equal("CONNECT...", Text("ONLINEPanel/dbg"));
		Assert.False(Active("ONLINEPanel/waitLoader"));
		// The bmwR pref is set just before the three-second wait, and its value 12 appears as the
		// first number of the sent car packet. So the packet is built from prefs at send time, not
		// when the match starts.
		PlayerPrefs.SetInt("bmwR", 12);
		Assert.Contains("rtm send RELIABLE i:bmw:12_255_255", Do("run 3"));

		// The three numbers from the peer packet come back as the ghost material's colour, and the
		// race objects replace the lobby panel.
		Assert.Contains("material ghostMat RGBA(255, 0, 0, 0)", Do("peer i:golf:255_0_0", "run 0.05", "show ghost"));
		Assert.True(Active("GAME_MANAGER"));
		Assert.True(Active("ONLINE_MANAGER/BackTimerPanel"));
		Assert.False(Active("ONLINE_MANAGER/ONLINEPanel"));
		Assert.True(Active("uiPanel"));
		GameManager gm = Get<GameManager>("GAME_MANAGER");
		// The local car is placed on the first entry of POINTS.
		Assert.Equal(gm.POINTS[0].transform.position, Host.Car.transform.position);
		Assert.Equal("bmw(Clone)", gm.ghostCar.name);
		Assert.Equal("Rival", Get<RTM_NAME_VIEW>("RtmNameView(Clone)").txtMesh.text);

		// When the opponent leaves, the debug label names the lost participant and the match
		// button is enabled again. Logging out keeps the online panel active.
		Assert.Contains("DISCONNECT : p_Rival", Do("opponent leave", "show ONLINEPanel/dbg"));
		Assert.True(Get<BoxCollider>("ONLINEPanel/matchButton").enabled);
		string output = Do("send ONLINE_MANAGER Click_Logout");
		Assert.Contains("googleplay signed out", output);
		Assert.True(Obj("ONLINEPanel/OnlinePanel").activeSelf);
		Assert.Contains("scene menuV2", Do("send ONLINE_MANAGER Click_Garage", "run 0.1"));
	}

	[Fact]
	public void Job28_AReArmedQuickMatchSendsTheCarAgain()
	{
		// Each new quick match has to send the car packet again: once after an opponent leaves,
		// and once after a logout and reconnect. The 3.5-second runs cover the three-second delay
		// before the send. With no bmwR pref set, the first number is 255.
		Do("load online_01", "run 0.05", "signin Dana", "send ONLINE_MANAGER Click_OnConnect", "send ONLINE_MANAGER Click_QuickMatch", "run 0.05",
			"opponent Yuri", "run 0.1", "opponent leave", "run 3");
		Assert.Contains("rtm send RELIABLE i:bmw:255_255_255", Do("send ONLINE_MANAGER Click_QuickMatch", "run 0.05", "opponent Zed", "run 3.5"));
		Do("send ONLINE_MANAGER Click_Logout", "send ONLINE_MANAGER Click_OnConnect");
		Assert.Contains("rtm send RELIABLE i:bmw:255_255_255", Do("send ONLINE_MANAGER Click_QuickMatch", "run 0.05", "opponent Kai", "run 3.5"));
	}

	[Fact]
	public void Job29_FinishingFirstSendsFinishAndPays()
	{
		Match();
		// Right after the race starts, the position packet reports zeros. The peer packet "p 10 0
		// 20 90" should have moved the ghost only partway after half a second (x between 5 and 10,
		// yaw between 45 and 90), so the ghost moves smoothly rather than jumping.
		Assert.Contains("rtm send UNRELIABLE p 0 0 0 0", Do("run 0.2"));
		Do("peer p 10 0 20 90", "run 0.5");
		GameObject ghost = Obj("ghost");
		Assert.InRange(ghost.transform.position.x, 5f, 10f);
		Assert.InRange(ghost.transform.localEulerAngles.y, 45f, 90f);

		// The slip builds the drift points used for the payout. The alternating startLine and
		// startControl entries pass the checkpoints, so the next startLine entry finishes the
		// race.
		Do("enter car startLine", "car slip 5", "run 0.5", "enter car startControl", "enter car startLine", "enter car startControl");
		Assert.Equal("00", Text("uiPanel/OnlineScLB"));
		Assert.InRange(int.Parse(Text("uiPanel/OnlineMcLB")), 1, 9);
		string output = Do("enter car startLine", "run 0.05");
		Assert.Contains("rtm send UNRELIABLE f", output);
		Assert.Contains("analytics event ONLINE_MATCH FINISH online_01", output);
		Assert.True(Active("OnlineRacingFinish/finishPanel"));
		// The total is the drift points plus a 300 bonus, and coins rise from the starting 45000
		// by exactly that total. For example, 120 points give a total of 420 and 45420 coins.
		int points = int.Parse(Text("OnlineRacingFinish/myDP"));
		Assert.True(points > 0);
		Assert.Matches("^00:[0-9]{2}$", Text("OnlineRacingFinish/myTime"));
		Assert.Equal("300", Text("OnlineRacingFinish/bonusLB"));
		Assert.Equal((points + 300).ToString(), Text("OnlineRacingFinish/totalLB"));
		Assert.Equal(45000 + points + 300, MyPrefab.getCoin());
		// Once the local player has finished, the opponent's later finish sends nothing back and
		// does not show the lost panel.
		Assert.DoesNotContain("rtm send", Do("peer f", "run 0.3"));
		Assert.False(Active("OnlineRacingFinish/youLostPanel"));
	}

	[Fact]
	public void Job29_TheOpponentFinishingFirstLosesOnce()
	{
		Match();
		// The opponent's finish packet arrives twice, yet the loss is applied once: 45000 − 300 =
		// 44700.
		Do("enter car startLine", "peer f", "run 0.05", "peer f", "run 0.05");
		Assert.True(Active("OnlineRacingFinish/youLostPanel"));
		Assert.Equal("-300", Text("OnlineRacingFinish/lostDPLB"));
		Assert.Equal(44700, MyPrefab.getCoin());
		// Crossing the start and control lines after losing sends no finish packet, shows no
		// finish panel and leaves the coins unchanged.
		string output = Do("enter car startControl", "enter car startLine", "enter car startControl", "enter car startLine", "run 0.05");
		Assert.DoesNotContain("UNRELIABLE f", output);
		Assert.False(Active("OnlineRacingFinish/finishPanel"));
		Assert.Equal(44700, MyPrefab.getCoin());
		Assert.Contains("scene online_01", Do("send OnlineRacingFinish Click_NewMatch", "run 0.1"));
	}

	[Fact]
	public void Job29_AnAmateurLosesNoCoins()
	{
		Match();
		// isAmateur is set after the match starts but before the opponent finishes, so the loss
		// shows as -0 and the coins stay at 45000.
		Get<OnlineRacingFinish>("OnlineRacingFinish").isAmateur = true;
		Do("peer f", "run 0.05");
		Assert.Equal("-0", Text("OnlineRacingFinish/lostDPLB"));
		Assert.Equal(45000, MyPrefab.getCoin());
	}

	[Fact]
	public void Job26_StartCounterCountsDownThenTurnsTheControlsOn()
	{
		// OnlineStart is sent directly, with no match. The first read comes after half a second
		// and each later read one second after the previous one, so the label is expected to show
		// 3, 2, 1 and 0 in turn.
		Do("load online_01", "run 0.05", "send ONLINE_MANAGER OnlineStart");
		string shown = "";
		foreach (string wait in new[] { "0.5", "1", "1", "1" })
		{
			Do("run " + wait);
			shown += Text("START_COUNTER/CounterLB");
		}
		Assert.Equal("3210", shown);
		// One more second removes the counter, shows the controls at full alpha and leaves
		// onlineMode off.
		Do("run 1");
		Assert.Equal(1f, Get<UIPanel>("controls").alpha);
		Assert.False(Get<direksiyon_v1>("controls").onlineMode);
		Assert.Null(GameObject.Find("START_COUNTER"));
	}

	[Fact]
	public void Job30_RtmLobbyInvitationsMessagesAndTheDemo()
	{
		// Connecting in the RTM lobby takes just over two seconds before the name, status and
		// avatar texture are set.
		Do("load rtm_lobby", "signin Bob", "send RTM_BASE Click_Connect", "run 2.1");
		Assert.Equal("Bob", Text("RTM_BASE/userName"));
		Assert.Equal("SUCCESS", Text("RTM_BASE/dbg"));
		Assert.Contains("texture Bob", Do("show RTM_BASE/userTexture"));

		// Answering yes to an invite leads to a manage dialog, where yes accepts and no declines.
		// Answering no opens the invitation inbox, after which a yes still accepts. The room then
		// lists the local player and the latest guest.
		Assert.Contains("AndroidDialog Invite: You have new invite from: Carol [Manage Manually / Open Google Inbox]", Do("invite Carol"));
		Assert.Contains("AndroidDialog Manage Invite", Do("dialog yes"));
		Assert.Contains("rtm accepted invitation inv_Carol", Do("dialog yes", "run 0.1"));
		Assert.Equal("ROOM STATUS ACTIVE", Text("RTM_BASE/statusLB"));
		Assert.Equal("Bob", Text("RTM_BASE/user1"));
		Assert.Equal("Carol", Text("RTM_BASE/user2"));
		Assert.Equal("CONNECT : p_Carol", Text("RTM_BASE/dbg"));
		Assert.Contains("rtm invitation inbox", Do("invite Dan", "dialog no"));
		Assert.Contains("rtm accepted invitation inv_Dan", Do("dialog yes", "run 0.1"));
		Assert.Equal("Dan", Text("RTM_BASE/user2"));
		Assert.Contains("rtm declined invitation inv_Eve", Do("invite Eve", "dialog yes", "dialog no"));

		// The test message goes out reliably, and any peer payload other than a position is shown
		// as received text.
		Assert.Contains("rtm send RELIABLE hello world", Do("send RTM_BASE Click_SendTest"));
		Do("peer hi there", "run 0.05");
		Assert.Equal("hi there", Text("RTM_BASE/recvLB"));
		Assert.Contains("rtm invitation box: invite 1 to 2 players", Do("send RTM_BASE Click_FindFriend"));

		// The demo scene sends nothing for the first 4.5 seconds, then sends a zero position
		// packet within the next second.
		Assert.Contains("scene ONLINE_MODE_TEST", Do("send RTM_BASE Click_OpenDemo", "run 0.1"));
		Assert.Equal("wait...", Text("POS_SENDER/dbg"));
		Assert.DoesNotContain("UNRELIABLE p", Do("run 4.5"));
		Assert.Contains("rtm send UNRELIABLE p 0 0 0 0", Do("run 1"));
		// A peer position of x 4, z 8 and yaw 45 brings RTM_obj to within one unit of z 8 after a
		// second, with the yaw matched to three decimals.
		Do("peer p 4 0 8 45", "run 1");
		Assert.InRange(Obj("POS_SENDER/RTM_obj").transform.position.z, 7f, 8f);
		Assert.Equal(45f, Obj("POS_SENDER/RTM_obj").transform.localEulerAngles.y, 3);
		Assert.Contains("disconnect", Do("opponent leave", "show POS_SENDER/dbg"));
	}

	[Fact]
	public void Job30_ThePositionSenderWaitsForSignIn()
	{
		// Without a sign-in, the sender reports a disconnected state after 5.5 seconds, and the
		// whole output has no position packet.
		Do("load ONLINE_MODE_TEST", "run 5.5");
		Assert.Equal("STATE_DISCONNECTED", Text("POS_SENDER/dbg"));
		Assert.DoesNotContain("UNRELIABLE p", Out.ToString());
	}
}
