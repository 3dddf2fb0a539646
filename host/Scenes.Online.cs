// The online scenes: online_01 (lobby and online race), rtm_lobby and ONLINE_MODE_TEST.
using UnityEngine;

public static partial class Host
{
	static void Online()
	{
		GameManager gm = Race(carView.ViewTyp.online_racing);
		// These names are looked up among the objects that Race just built, so they come after it.
		GameObject manager = gm.gameObject, controls = Find("controls"), ui = Find("uiPanel"), buttons = Find("buttons");
		gm.onlinemode = true;
		gm.POINTS.Add(Go("point1", manager).At(0, 0, 0));
		gm.POINTS.Add(Go("point2", manager).At(4, 0, 0));
		// One material is shared by the ghost prefab's renderer and MATCH_MANAGER.ghostMat.
		Material ghostMat = new Material("ghostMat");
		GameObject ghost = Go("bmw", null, "ghost");
		ghost.AddComponent<MeshRenderer>().material = ghostMat;
		gm.ghostCars.Add(Prefab(ghost));
		GameObject nameView = Go("RtmNameView");
		On<RTM_NAME_VIEW>(nameView);
		Link(ref gm.RtmNameView, Prefab(nameView));
		On<P2P_CAR>(manager);
		RACING_MODE_ONLINE mode = On<RACING_MODE_ONLINE>(manager);
		mode.LAP_COUNT = 2;
		mode.Rbonus = 300;
		Link(ref mode.START_LINE, Find("startLine"));
		Box(Go("startControl", null, "start_control").At(0, 0, 100));
		controls.GetComponent<direksiyon_v1>().onlineMode = true;
		controls.GetComponent<UIPanel>().alpha = 0;
		OnlineRacingFinish result = Make<OnlineRacingFinish>();
		result.finishPanel.SetActive(false);
		result.youLostPanel.SetActive(false);
		RacePanels(ref result.ControlPanel, ref result.ViewPanel, ref result.ButtonsPanel);

		GameObject lobby = Go("ONLINE_MANAGER");
		lobby.AddComponent<MATCH_MANAGER>();
		ONLINE_MANAGER online = On<ONLINE_MANAGER>(lobby);
		MATCH_MANAGER match = lobby.GetComponent<MATCH_MANAGER>();
		Fill(match);
		match.ghostMat = ghostMat;
		Link(ref match.GM, manager);
		online.ROOM_CODE = 1;
		Link(ref online.buttonPanel, buttons);
		Link(ref online.controlPanel, controls);
		Link(ref online.uiPanel, ui);
		online.waitLoader.SetActive(false);
		online.matchButton.AddComponent<UIButton>();
		Box(online.matchButton, 100);
		online.BackTimerPanel.SetActive(false);
		START_COUNTER counter = Make<START_COUNTER>(online.BackTimerPanel);
		counter.CounterLB.text = "3";
		// These lobby objects move under ONLINEPanel; false keeps their local positions rather
		// than their world ones.
		foreach (GameObject item in new[] { online.OnlinePanel, online.RTMPanel, online.userNameLB.gameObject, online.waitLoader, online.matchButton, match.dbg.gameObject, match.statusLB.gameObject })
			item.transform.SetParent(online.ONLINEPanel.transform, false);
		Link(ref counter.ControlPanel, controls);
		// The race parts are switched off last, once every link to them is set, leaving only the
		// lobby objects active.
		foreach (GameObject off in new[] { manager, controls, ui, buttons }) off.SetActive(false);
	}

	static void RtmLobby()
	{
		RTM_BASE rtm = Make<RTM_BASE>();
		// Four empty labels, user1 to user4, fill uList in that order.
		for (int i = 1; i <= 4; i++) rtm.uList.Add(Label(Go("user" + i, rtm.gameObject), ""));
	}

	static void OnlineModeTest()
	{
		// Built like free roam, with a position sender and a look camera on the sender's RTM_obj.
		Race(carView.ViewTyp.free_roam);
		POS_SENDER sender = Make<POS_SENDER>();
		Make<RTM_LookCamera>(sender.RTM_obj);
	}
}
