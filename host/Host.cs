// The start: does Unity's part and no more. It registers a builder for each scene, loads menuV2,
// and reads the typed commands of JOBS.md, one a line. It also stands in for the in-app billing
// front, which is not rebuilt: it hears shopItem's clicks and buys nothing.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static partial class Host
{
	/// <summary>
	/// Set by the first Start, so the scene builders and the two print handlers are attached only
	/// once; a second subscription would print every scene and billing line twice.
	/// </summary>
	static bool registered;
	/// <summary>
	/// Commands are parsed and numbers printed in the invariant culture, so "0.5" means a half
	/// whatever the machine's locale, where a comma-decimal culture could misread it.
	/// </summary>
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

	/// <summary>
	/// Start runs first so menuV2 is loaded before any command; the loop ends when standard input
	/// ends and ReadLine returns null.
	/// </summary>
	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null) Execute(line);
	}

	/// <summary>A fresh start: nothing running, and menuV2 loaded.</summary>
	public static void Start()
	{
		if (!registered)
		{
			registered = true;
			RegisterScenes();
			// This also prints the menuV2 load that ends each Start.
			Runtime.SceneLoaded += name => Console.Out.WriteLine("scene " + name);
			// The billing stand-in: every purchase answers unpaid.
			shopItem._clickBuyNow += sku => Console.Out.WriteLine("billing buy " + sku + ": unpaid");
		}
		// GooglePlayDevice.Reset puts back the "Player" account, clears a pending sign-in failure
		// and an open dialog, and marks the connection disconnected, all before menuV2 loads and
		// can read them.
		Runtime.Reset();
		GooglePlayDevice.Reset();
		Runtime.LoadNow("menuV2");
	}

	/// <summary>
	/// A word that is not a number throws, and Execute prints that as an error line; F("2.5") gives
	/// 2.5f.
	/// </summary>
	static float F(string s) { return float.Parse(s, Inv); }

	/// <summary>
	/// Tries bool, then int, then float, else keeps the text: "true" gives true, "3" the int 3,
	/// "3.5" the float 3.5, "big car" a string; "1" is an int, since bool.TryParse takes only true
	/// or false. Null stays null.
	/// </summary>
	static object Arg(string s)
	{
		if (s == null) return null;
		if (bool.TryParse(s, out bool b)) return b;
		if (int.TryParse(s, NumberStyles.Integer, Inv, out int i)) return i;
		if (float.TryParse(s, NumberStyles.Float, Inv, out float f)) return f;
		return s;
	}

	/// <summary>
	/// The first scene object that has a GameManager, or null when the scene has none, which makes
	/// Car and Ghost null through the ?. below.
	/// </summary>
	static GameManager Manager { get { return Runtime.SceneObjects().Select(go => go.GetComponent<GameManager>()).FirstOrDefault(c => c != null); } }

	/// <summary>The spawned player car.</summary>
	public static GameObject Car { get { return Manager?.GetActiveCar(); } }

	/// <summary>The online opponent's car.</summary>
	public static GameObject Ghost { get { return Manager?.ghostCar; } }

	/// <summary>An object by name or path, active or not; "car" is the spawned car and "ghost" the opponent's, also at a path's start.</summary>
	public static GameObject Find(string path)
	{
		// For "car/FL" the head is "car" and named is the spawned car; the result is the object
		// under the car's root whose path is the car's path plus "/FL". When no car is spawned,
		// named is null and the path falls through to the name search below, but a bare "car" or
		// "ghost" still returns that null.
		int slash = path.IndexOf('/');
		string head = slash < 0 ? path : path.Substring(0, slash);
		GameObject named = head == "car" ? Car : head == "ghost" ? Ghost : null;
		if (path == "car" || path == "ghost") return named;
		// path.Substring(slash) keeps the slash, so the joined string is a full path such as
		// "bmw/FL".
		if (named != null) return Runtime.SceneObjects().FirstOrDefault(go => go.transform.root == named.transform && Path(go) == Path(named) + path.Substring(slash));
		// Unity's GameObject.Find sees only active objects, so the fallback scans every scene
		// object, active or not: by full path, by a tail after a slash, or by bare name, taking
		// the first match.
		return GameObject.Find(path) ?? Runtime.SceneObjects().FirstOrDefault(go => Path(go) == path || Path(go).EndsWith("/" + path) || go.name == path);
	}

	static string Path(GameObject go)
	{
		// Joins names from the root down, so an object FL under the root bmw gives "bmw/FL". Find
		// matches against this path and show prints it.
		return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
	}

	public static void Execute(string line)
	{
		// Everything from # on is dropped before splitting, so "run 1 # wait" runs 1 and a #
		// inside a word also ends the command.
		int hash = line.IndexOf('#');
		if (hash >= 0) line = line.Substring(0, hash);
		string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		// A blank or comment-only line splits to no words and is skipped.
		if (w.Length == 0) return;
		// A failing command, such as one with too few words (index out of range), a bad number or
		// a missing object, prints its message and is logged, and reading goes on with the next
		// line.
		try { Do(w, line); }
		catch (Exception e) { Console.Out.WriteLine("error: " + e.Message); Debug.LogException(e); }
	}

	static void Do(string[] w, string line)
	{
		GameObject car;
		switch (w[0])
		{
			// Any word other than android selects LinuxPlayer.
			case "platform": Application.platform = w[1] == "android" ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer; break;
			case "load": Runtime.LoadNow(w[1]); break;
			case "run": Runtime.Run(F(w[1])); break;
			case "axis": Input.SetAxis(w[1], F(w[2])); break;
			// Any second word other than down releases the key; the key name must spell a KeyCode
			// member, because Enum.Parse is called without ignoring case.
			case "key": Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1]), w[2] == "down"); break;
			// Only the x axis of the acceleration is set; y and z are zero.
			case "tilt": Input.acceleration = new Vector3(F(w[1]), 0, 0); break;
			case "touch": Input.SetTouch(int.Parse(w[1]), F(w[2]), F(w[3]), (TouchPhase)Enum.Parse(typeof(TouchPhase), w[4])); break;
			case "send":
				// Only car and ghost go through Find. Other names use GameObject.Find, which sees
				// active objects only, so an inactive one is reported instead of messaged. Words
				// after the message name are joined with single spaces and typed by Arg, so "send
				// X M big car" passes the string "big car".
				GameObject target = w[1] == "car" || w[1] == "ghost" ? Find(w[1]) : GameObject.Find(w[1]);
				if (target == null) Console.Out.WriteLine("no active object " + w[1]);
				else target.SendMessage(w[2], Arg(w.Length > 3 ? string.Join(" ", w.Skip(3)) : null));
				break;
			case "call": Call(w); break;
			case "set":
				// A popup takes the rest of the line as its value, spaces included. Any other
				// control must have a UIProgressBar and takes a float, as in "set volume 0.5";
				// without either, the null component throws and the command prints an error.
				GameObject control = Find(w[1]);
				UIPopupList popup = control.GetComponent<UIPopupList>();
				if (popup != null) popup.value = string.Join(" ", w.Skip(2));
				else control.GetComponent<UIProgressBar>().value = F(w[2]);
				break;
			case "drag":
				GameObject dragged = Find(w[1]);
				UIDragObject drag = dragged.GetComponent<UIDragObject>();
				// A drag is refused unless a UIDragObject is present and enabled; it sets local x
				// and y and keeps z.
				if (drag == null || !drag.enabled) Console.Out.WriteLine("no drag on " + w[1]);
				else dragged.transform.localPosition = new Vector3(F(w[2]), F(w[3]), dragged.transform.localPosition.z);
				break;
			case "enter":
			case "exit":
			// Both names go through Find, so inactive objects are found and then refused inside
			// Contact.
			case "hit": Contact(w[0], Find(w[1]), Find(w[2])); break;
			case "car":
				// Throws when no car is spawned. "velocity" sets the speed along the car's forward
				// axis. "rpm", "slip" and "ground" go to every WheelCollider under the car's root,
				// so "car rpm 500" sets all four wheels; for "ground", only "1" means grounded.
				car = Car;
				if (w[1] == "velocity") car.GetComponent<Rigidbody>().velocity = car.transform.forward * F(w[2]);
				foreach (WheelCollider wheel in Runtime.SceneObjects().Where(go => go.transform.root == car.transform).Select(go => go.GetComponent<WheelCollider>()).Where(c => c != null))
				{
					if (w[1] == "rpm") wheel.rpm = F(w[2]);
					else if (w[1] == "slip") wheel.slip = F(w[2]);
					else if (w[1] == "ground") wheel.grounded = w[2] == "1";
				}
				break;
			case "peer":
				// "peer p a b c d" builds a 17-byte packet: the byte 'p', then four floats of 4
				// bytes each in the machine's byte order, the layout that SendDataToAll decodes.
				// Any other peer line sends the UTF-8 text after "peer ".
				if (w.Length == 6 && w[1] == "p")
				{
					byte[] packet = new byte[] { (byte)'p' }.Concat(w.Skip(2).SelectMany(s => BitConverter.GetBytes(F(s)))).ToArray();
					GooglePlayDevice.Peer(packet);
				}
				else GooglePlayDevice.Peer(Encoding.UTF8.GetBytes(line.Trim().Substring(5)));
				break;
			case "signin":
				// "fail" makes only the next Connect fail. Any other word becomes the account that
				// the next Connect signs in.
				if (w[1] == "fail") GooglePlayDevice.failNext = true; else GooglePlayDevice.account = w[1];
				break;
			case "opponent":
				// A named opponent joins only while the room is auto-matching; otherwise the
				// command does nothing.
				if (w[1] == "leave") GooglePlayDevice.OpponentLeaves(); else GooglePlayDevice.Opponent(w[1]);
				break;
			case "invite": GooglePlayDevice.Invite(w[1]); break;
			// Any word other than yes answers no. The open inbox is answered before any open
			// dialog.
			case "dialog": GooglePlayDevice.Dialog(w[1] == "yes"); break;
			// The text after "show" is used whole, so a path with spaces still works. Bare "show"
			// lists everything.
			case "show": if (w.Length > 1) Show(Find(line.Trim().Substring(4).Trim())); else ShowAll(); break;
			default: Console.Out.WriteLine("unknown command " + w[0]); break;
		}
	}

	/// <summary>A public static method of the game; else a public method of a component on that scene object.</summary>
	static void Call(string[] w)
	{
		// Splits at the last dot, so "A.B.M" gives owner "A.B" and method "M". A word with no dot
		// makes Substring throw, which Execute reports.
		int dot = w[1].LastIndexOf('.');
		string owner = w[1].Substring(0, dot), name = w[1].Substring(dot + 1);
		string[] args = w.Skip(2).ToArray();
		// Methods are matched only by name and argument count; among overloads with the same
		// count, the first one listed wins.
		Func<MethodInfo, bool> fits = x => x.Name == name && x.GetParameters().Length == args.Length;
		// A public static method on a type of the game's assembly is looked for first. Only when
		// none fits is the owner treated as an object path, and then its first component with a
		// fitting public instance method is used; First throws when there is none.
		Type type = typeof(MyPrefab).Assembly.GetType(owner);
		MethodInfo m = type?.GetMethods(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(fits);
		Component on = m != null ? null : Find(owner).GetComponents<Component>().First(c => c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).Any(fits));
		if (m == null) m = on.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).First(fits);
		// Texture2D parameters get a new 1x1 texture named by the argument. Other parameters are
		// converted by ChangeType in the invariant culture, so "2.5" becomes 2.5f for a float
		// parameter.
		object[] values = m.GetParameters().Select((p, i) => p.ParameterType == typeof(Texture2D) ? new Texture2D(1, 1) { name = args[i] } : Convert.ChangeType(args[i], p.ParameterType, Inv)).ToArray();
		// For a static method, on is null.
		object result = m.Invoke(on, values);
		// Only a non-void result is printed; a void call prints nothing.
		if (m.ReturnType != typeof(void)) Console.Out.WriteLine(Convert.ToString(result, Inv));
	}

	/// <summary>Both objects hear of the contact, when both are active and their colliders are on.</summary>
	static void Contact(string kind, GameObject a, GameObject b)
	{
		Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
		// Nothing is sent, and nothing is printed, when either object is inactive or lacks an
		// enabled collider.
		if (!a.activeInHierarchy || !b.activeInHierarchy || ca == null || cb == null || !ca.enabled || !cb.enabled) return;
		if (kind == "hit")
		{
			// A hit gives each side a Collision that names the other's collider, a first and b
			// second; trigger kinds below pass the other Collider itself.
			a.SendMessage("OnCollisionEnter", new Collision { collider = cb });
			b.SendMessage("OnCollisionEnter", new Collision { collider = ca });
		}
		else
		{
			string message = kind == "enter" ? "OnTriggerEnter" : "OnTriggerExit";
			a.SendMessage(message, cb);
			b.SendMessage(message, ca);
		}
	}

	static void ShowAll()
	{
		// Prints the frame rate and time scale, the state of every Fabric event, then the text of
		// every active label and TextMesh by path; an object with both prints two lines.
		Console.Out.WriteLine(string.Format(Inv, "targetFrameRate {0}, timeScale {1}", Application.targetFrameRate, Time.timeScale));
		foreach (var e in Fabric.Engine.events)
			Console.Out.WriteLine(string.Format(Inv, "sound {0}: playing {1}, volume {2}, rpm {3}, load {4}", e.Key, e.Value.playing, e.Value.volume, e.Value.rpm, e.Value.load));
		foreach (GameObject go in Runtime.SceneObjects())
		{
			if (!go.activeInHierarchy) continue;
			UILabel label = go.GetComponent<UILabel>();
			TextMesh mesh = go.GetComponent<TextMesh>();
			if (label != null) Console.Out.WriteLine(Path(go) + ": " + label.text);
			if (mesh != null) Console.Out.WriteLine(Path(go) + ": " + mesh.text);
		}
	}

	static void Show(GameObject go)
	{
		if (go == null) { Console.Out.WriteLine("no object"); return; }
		StringBuilder s = new StringBuilder(Path(go) + ": active " + go.activeInHierarchy);
		UILabel label = go.GetComponent<UILabel>();
		TextMesh mesh = go.GetComponent<TextMesh>();
		UISprite sprite = go.GetComponent<UISprite>();
		UIWidget widget = go.GetComponent<UIWidget>();
		UIPanel panel = go.GetComponent<UIPanel>();
		// When an object has both, the UILabel's text is shown, not the TextMesh's.
		if (label != null || mesh != null) s.Append(", text \"" + (label != null ? label.text : mesh.text) + "\"");
		if (sprite != null) s.Append(", sprite " + sprite.spriteName);
		if (widget != null) s.Append(", colour " + (Color32)widget.color + ", alpha " + widget.alpha.ToString(Inv));
		if (panel != null) s.Append(", alpha " + panel.alpha.ToString(Inv));
		Vector3 p = go.transform.localPosition, r = go.transform.localEulerAngles;
		// The format 0.### keeps up to three decimals and drops trailing zeros: 1.5 prints "1.5",
		// 2 prints "2".
		s.Append(string.Format(Inv, ", position ({0:0.###}, {1:0.###}, {2:0.###}), rotation ({3:0.###}, {4:0.###}, {5:0.###})", p.x, p.y, p.z, r.x, r.y, r.z));
		// Transforms are left out. Behaviours, Colliders and Renderers are listed when enabled;
		// any other component is always listed.
		s.Append(", enabled [" + string.Join(" ", go.GetComponents<Component>().Where(c => !(c is Transform) && (c is Behaviour b ? b.enabled : c is Collider col ? col.enabled : !(c is Renderer rd) || rd.enabled)).Select(c => c.GetType().Name)) + "]");
		foreach (Component c in go.GetComponents<Component>())
		{
			// Each component adds only the first detail that matches its type; a renderer with no
			// material shows an empty name and white.
			if (c is Light light) s.Append(", shadows " + light.shadows);
			else if (c is Renderer rd) s.Append(", material " + rd.material?.name + " " + (Color32)(rd.material?.color ?? Color.white));
			else if (c is AudioSource audio) s.Append(", playing " + audio.isPlaying);
			else if (c is UIProgressBar bar) s.Append(", value " + bar.value.ToString(Inv));
			else if (c is UIPopupList popup) s.Append(", value " + popup.value);
			else if (c is Camera cam) s.Append(", fieldOfView " + cam.fieldOfView.ToString(Inv));
			else if (c is UITexture tex) s.Append(", texture " + tex.mainTexture?.name);
			else if (c is WheelCollider wc)
				s.Append(string.Format(Inv, ", motorTorque {0}, brakeTorque {1}, steerAngle {2}, stiffness {3}", wc.motorTorque, wc.brakeTorque, wc.steerAngle, wc.sidewaysFriction.stiffness));
		}
		Console.Out.WriteLine(s);
	}
}
