// Stand-in for Fabric's engine sound: keeps each event's volume, RPM and load; no sound is made.
using System.Collections.Generic;

namespace Fabric.SoundPack
{
	public class EngineState { public bool playing; public float volume = 1, rpm, load; }
}

namespace Fabric
{
	using Fabric.SoundPack;

	public static class Engine
	{
		public static readonly Dictionary<string, EngineState> events = new Dictionary<string, EngineState>();
		static EngineState Get(string name) { if (!events.TryGetValue(name, out EngineState s)) events[name] = s = new EngineState(); return s; }
		public static void Start(string eventName) { Get(eventName).playing = true; }
		public static void SetVolume(string eventName, float volume) { Get(eventName).volume = volume; }
		public static void SetRPM(string eventName, float rpm) { Get(eventName).rpm = rpm; }
		public static void SetLoad(string eventName, float load) { Get(eventName).load = load; }
	}
}
