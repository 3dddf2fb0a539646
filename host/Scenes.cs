// The scenes, built in code as Unity would load them: the objects that the game's components look
// up or use, named as JOBS.md says, with the values a scene would hold. This file: the helpers,
// the build order and menuV2.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Host
{
	const int UILayer = 5;
	const int GroundLayer = 8;

	static void RegisterScenes()
	{
		// Layer 8 is named "ground" before any scene is built, so NameToLayer("ground") returns 8
		// and GetMask("ground") returns 1 << 8 = 256.
		LayerMask.layerNames[GroundLayer] = "ground";
		Runtime.RegisterScene("menuV2", Menu);
		// One Career builder serves all 25 career scenes. The "00" format pads the number, so i =
		// 7 registers "pist_07" and i = 25 registers "pist_25".
		for (int i = 1; i <= 25; i++) Runtime.RegisterScene("pist_" + i.ToString("00"), Career);
		Runtime.RegisterScene("freestyle_01", Freestyle);
		Runtime.RegisterScene("racing_01", Racing);
		Runtime.RegisterScene("freeroam_01", FreeRoam);
		Runtime.RegisterScene("online_01", Online);
		Runtime.RegisterScene("rtm_lobby", RtmLobby);
		Runtime.RegisterScene("ONLINE_MODE_TEST", OnlineModeTest);
	}

	// ---------- helpers ----------

	static GameObject Go(string name, GameObject parent = null, string tag = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		if (tag != null) go.tag = tag;
		// A child takes its parent's layer, so objects built under a ground-layer parent pass the
		// same layer mask in Physics.Raycast.
		if (parent != null) go.layer = parent.layer;
		if (!active) go.SetActive(false);
		return go;
	}

	static GameObject At(this GameObject go, float x, float y, float z = 0)
	{
		// Sets the local position and returns the object so it chains after Go. With no parent the
		// local position is the world one, so the menu camera stands at (0, 1, -10).
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>Adds a component and fills its blank public fields, as the inspector would.</summary>
	static T On<T>(GameObject go) where T : Component
	{
		T c = go.AddComponent<T>();
		// Fill runs after AddComponent and touches only fields that are still null, so lists or
		// objects that a component creates in its field initialisers are kept.
		Fill(c);
		return c;
	}

	static T Make<T>(GameObject parent = null, string name = null) where T : Component
	{
		// With no name the object is named after the type, so Make<setting>() builds an object
		// called "setting", which is the name the music button's TargetName gives.
		return On<T>(Go(name ?? typeof(T).Name, parent));
	}

	/// <summary>The inspector's part: a blank object of its type for each public field left empty, named after the field, under its owner.
	/// A Transform field points at another object, so the builders set it or leave it empty.</summary>
	static void Fill(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			// Only fields declared by types in the assembly holding MyPrefab are filled. Inherited
			// fields from other assemblies, and any field already set, are left as they are.
			if (f.DeclaringType.Assembly != typeof(MyPrefab).Assembly || f.GetValue(c) != null) continue;
			Type t = f.FieldType;
			object v = null;
			// A GameObject field becomes a new child named after the field, so
			// garage.categoriPanel is a child "categoriPanel" of "garage", and the category items
			// are built under it.
			if (t == typeof(GameObject)) v = Go(f.Name, c.gameObject);
			else if (typeof(Component).IsAssignableFrom(t) && t.Assembly == typeof(GameObject).Assembly && !t.IsAbstract && t != typeof(Transform)) v = Go(f.Name, c.gameObject).AddComponent(t);
			else if (t == typeof(Material)) v = new Material(f.Name);
			else if (typeof(Texture).IsAssignableFrom(t)) v = new Texture2D(1, 1);
			else if (t == typeof(string)) v = "";
			else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(t);
			else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
			// A type that matches no branch, such as Transform or a value type, keeps its value; a
			// value-type field is never null, so it keeps its default.
			if (v != null) f.SetValue(c, v);
		}
	}

	/// <summary>Points a field at a scene object (or leaves it empty), in place of the blank one the inspector's part made.</summary>
	static void Link<T>(ref T field, T value) where T : UnityEngine.Object
	{
		// Whatever the field holds is destroyed first: the whole child object when it holds a
		// component. Linking a field that already points at a shared scene object would destroy
		// that object.
		if (field != null) UnityEngine.Object.DestroyImmediate(field is Component c ? c.gameObject : field);
		field = value;
	}

	static EventDelegate Handler(MonoBehaviour target, string method) { return new EventDelegate(target, method); }

	static T With<T>(this GameObject go) where T : Component { return go.GetComponent<T>() ?? go.AddComponent<T>(); }

	static UILabel Label(GameObject go, string text) { UILabel l = go.With<UILabel>(); l.text = text; return l; }

	static BoxCollider Box(GameObject go, float size = 1)
	{
		BoxCollider box = go.With<BoxCollider>();
		// The box is size by size by 1 in local units: Box(go, 2) gives 2 × 2 × 1, which
		// Physics.Raycast then scales by the object's lossyScale.
		box.size = new Vector3(size, size, 1);
		return box;
	}

	static GameObject Prefab(GameObject go)
	{
		Runtime.MakePrefab(go);
		return go;
	}

	// ---------- menuV2 ----------

	static void Menu()
	{
		GameObject cam = Go("MainCamera").At(0, 1, -10);
		cam.AddComponent<Camera>();
		cam.AddComponent<AmplifyColorEffect>();
		On<setqualitymode>(cam);

		// The garage, its car and the colour cubes.
		garageCarSelect garage = Make<garageCarSelect>(null, "garage");
		GarageCar bmw = Make<GarageCar>(garage.gameObject, "bmw");
		bmw.CAR_ID = "bmw";
		bmw.engine = 60;
		bmw.drift = 7;
		bmw.control = 45;
		bmw.defaultColor = new Color32(255, 255, 255, 255);
		bmw._carInfo = Make<carInfo>(bmw.gameObject, "carInfo");
		Go("body", bmw.gameObject).AddComponent<MeshRenderer>().material = bmw.std_body;
		// cars is the empty list that Fill created, since garageCarSelect declares the field
		// without one.
		garage.cars.Add(bmw);

		colorCubeParent colors = Make<colorCubeParent>(null, "colors");
		Color32[] palette = { new Color32(255, 0, 0, 255), new Color32(0, 255, 0, 255), new Color32(0, 0, 255, 255) };
		for (int i = 0; i < 3; i++)
		{
			colorCube cube = Make<colorCube>(colors.gameObject, "colorCube" + (i + 1));
			cube.transform.localPosition = new Vector3(i * 0.1f, 0.048f, 0);
			cube.index = i;
			cube.color = palette[i];
			// Each cube's mainPanel is pointed at the garage, replacing the blank child that Fill
			// made for it.
			Link(ref cube.mainPanel, garage.gameObject);
			colors.colorBoxes.Add(cube.gameObject);
		}
		Make<colorSelButton>().click_color = new Color32(255, 164, 0, 255);

		// Career: the categories, then the levels of the chosen one.
		GameObject categories = garage.categoriPanel, levels = garage.levelPanel;
		// The level list starts hidden; garageCarSelect.clickCategorie hides the categories and
		// shows it.
		levels.SetActive(false);
		for (int i = 0; i < 4; i++)
		{
			categoriItem item = Make<categoriItem>(categories, "categoriItem" + (i + 1));
			item.garage = garage;
			item.categoriIndex = i;
			// staticLimits.CTLimit needs at least four entries, one per category item, and Limits
			// needs at least three for the levels below.
			item.categoriLimit = staticLimits.CTLimit[i];
		}
		categoriCombo combo = Make<categoriCombo>();
		combo.categoriNames.AddRange(new[] { "AMATEUR", "SEMI PRO", "PRO", "LEGEND" });
		for (int i = 0; i < 3; i++)
		{
			thmButton level = Make<thmButton>(levels, "thmButton" + (i + 1));
			level.levelNo = i + 1;
			level.starLimit = staticLimits.Limits[i];
			level.timeLimit = MyPrefab.c1_time_limit;
			level.dpLimit = MyPrefab.c1_dp_limit;
			level.crshLimit = MyPrefab.c1_crash_limit;
			foreach (GameObject star in new[] { level.star1, level.star2, level.star3 }) star.AddComponent<UISprite>().spriteName = "star_empty";
			// Only the first level starts unlocked: i > 0 shows the lock panel on levels 2 and 3.
			level.lockPanel.SetActive(i > 0);
		}

		pagesModes modes = Make<pagesModes>();

		setting settings = Make<setting>();
		// Each popup calls its handler by method name on settings with the new value whenever its
		// value changes, so these names must match methods of setting.
		settings.qualityPopup.items.AddRange(new[] { "High", "Medium", "Low" });
		settings.qualityPopup.onChange.Add(Handler(settings, "changeQualityCombo"));
		settings.rtsPopup.items.AddRange(new[] { "Hard", "None" });
		settings.rtsPopup.onChange.Add(Handler(settings, "changeRTSCombo"));
		settings.targetFPSCombo.items.AddRange(new[] { "30", "40", "50", "60" });
		settings.targetFPSCombo.onChange.Add(Handler(settings, "changeFPSCombo"));

		onoffButton onoff = Make<onoffButton>();
		onoff.prefKEY = "MUSIC_BUTTON";
		onoff.TargetName = "setting";
		onoff.FunctionName = "clickMusic";

		BUYSCENE_ITEM buy = Make<BUYSCENE_ITEM>();
		buy.scene_name = "freestyle_01";
		buy.price = 20000;

		GameObject music = Go("GamePlaySound");
		music.AddComponent<gameplaysound>().music = music.AddComponent<AudioSource>();
		// Link removes the blank soundPrefab child and points the field at GamePlaySound, made a
		// prefab with its AudioSource already set as gameplaysound.music.
		Link(ref Make<soundCreator>().soundPrefab, Prefab(music));

		Make<shopItem>();
		Make<LoginManager>();
		updateControl update = Make<updateControl>();
		update.version = 10;
		update.PanelUpdate.SetActive(false);

		LoadingScript loading = Make<LoadingScript>(null, "Panel_Loading");
		loading.panel.SetActive(false);
		loading.closeList.AddRange(new[] { categories, levels, modes.gameObject });
	}
}
