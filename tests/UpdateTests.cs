/*
 * Serves an update reply from a local TCP server, loads the menu and checks whether the update
 * panel opens. The reply is a number and a message separated by a colon; 11 opens the panel and 10
 * does not. Only some menu starts check at all, counted in the UPDTv2 pref.
 */
using System.Net.Sockets;
using Xunit;

public class UpdateTests : HostTest
{
	string Check(string served, float seconds)
	{
		TcpListener server = UpdateServer.Start(UpdatePort, served);
		// The invariant culture keeps a decimal point in the run time. The server is stopped in
		// finally so the port is freed even when the run throws.
		try { return Do("load menuV2", "run " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		finally { server.Stop(); }
	}

	[Fact]
	public void Job10_ANewerVersionOpensTheUpdatePanelFourSecondsLater()
	{
		// The message is shown after one second, but the panel opens only after 3.5 more seconds.
		Check("11:A new version is out", 1);
		Assert.Equal("A new version is out", Text("updateControl/updateInfo"));
		Assert.False(Active("updateControl/PanelUpdate"));
		Do("run 3.5");
		Assert.True(Active("updateControl/PanelUpdate"));
		Do("send updateControl clickLater");
		Assert.False(Active("updateControl/PanelUpdate"));
		Assert.Contains("OpenURL market://details?id=com.example.drift_project", Do("send updateControl clickUpdate"));
	}

	[Fact]
	public void Job10_TheSameVersionOpensNothing()
	{
		Check("10:Nothing new", 4.5f);
		Assert.Equal("", Text("updateControl/updateInfo"));
		Assert.False(Active("updateControl/PanelUpdate"));
	}

	[Fact]
	public void Job10_OnlyTheFirstStartAndEveryThirdAfterCheck()
	{
		// A start without a server leaves UPDTv2 at 0. The next two loads count it up to 2 without
		// checking, and the third load checks.
		Do("run 0.05");
		Assert.Equal(0, UnityEngine.PlayerPrefs.GetInt("UPDTv2"));
		Check("11:Skipped", 0.5f);
		Check("11:Skipped", 0.5f);
		Assert.Equal("", Text("updateControl/updateInfo"));
		Assert.Equal(2, UnityEngine.PlayerPrefs.GetInt("UPDTv2"));
		Check("11:Checked", 0.5f);
		Assert.Equal("Checked", Text("updateControl/updateInfo"));
	}

	[Fact]
	public void Job10_NoServerMeansNoPanelAndNoError()
	{
		// The error stream is captured so that a refused connection is shown to log no exception.
		System.IO.StringWriter log = new System.IO.StringWriter();
		System.Console.SetError(log);
		Do("run 4.5");
		Assert.DoesNotContain("Exception", log.ToString());
		Assert.False(Active("updateControl/PanelUpdate"));
	}
}
