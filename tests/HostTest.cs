// Each test starts the host afresh (menuV2 loaded, empty prefs) and types the commands of JOBS.md.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class HostTest
{
	/// <summary>A port on this machine where nothing listens; the update check's proxy points there unless a test serves it.</summary>
	protected static readonly int UpdatePort;
	protected readonly StringWriter Out = new StringWriter();

	static HostTest()
	{
		// The game's System.Timers countdowns tick on pool threads while a test's frames hold one.
		System.Threading.ThreadPool.SetMinThreads(16, 16);
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		UpdatePort = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + UpdatePort);
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "hosttest-prefs-" + Environment.ProcessId + ".json"));
	}

	protected HostTest()
	{
		Console.SetOut(Out);
		Console.SetError(TextWriter.Null);
		File.Delete(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE"));
		Host.Start();
	}

	/// <summary>Runs the lines and returns what they printed.</summary>
	protected string Do(params string[] lines)
	{
		int from = Out.GetStringBuilder().Length;
		foreach (string line in lines) Host.Execute(line);
		return Out.ToString().Substring(from);
	}

	protected static GameObject Obj(string path) { return Host.Find(path); }
	protected static T Get<T>(string path) where T : class { return Host.Find(path).GetComponent<T>(); }
	protected static string Text(string path) { return Get<UILabel>(path)?.text ?? Get<TextMesh>(path).text; }
	protected static bool Active(string path) { GameObject go = Host.Find(path); return go != null && go.activeInHierarchy; }
}
