// Stand-in for the Google Play games plug-in: a sign-in service and a game's server, not rebuilt.
// Sign-in takes the account the host names (its icon a blank texture of that name); the real-time
// room matches the player with the opponent that the host plays (GooglePlayDevice), prints each
// packet it sends and delivers the opponent's; Android dialogs and messages print and wait for the
// host's answer, and so does the Google inbox, where yes accepts the invitation.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace SA.Common.Pattern
{
	public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T instance;
		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					GameObject go = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(go);
					instance = go.AddComponent<T>();
				}
				return instance;
			}
		}
	}
}

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }
public enum GP_ConnectionResultCode { SUCCESS = 0, SIGN_IN_FAILED = 17 }
public enum GP_RTM_RoomStatus { ROOM_STATUS_DELETED = -1, ROOM_STATUS_INVITING = 0, ROOM_STATUS_AUTO_MATCHING = 1, ROOM_STATUS_CONNECTING = 2, ROOM_STATUS_ACTIVE = 3 }
public enum GP_RTM_PackageType { RELIABLE, UNRELIABLE }
public enum GP_InvitationType { TYPE_REALTIME }
public enum AndroidDialogResult { YES, NO }

public class GooglePlayConnectionResult
{
	public GP_ConnectionResultCode code;
	public bool IsSuccess { get { return code == GP_ConnectionResultCode.SUCCESS; } }
}

public class GooglePlayerTemplate
{
	public string name;
	public Texture2D icon;
}

public class GP_Participant
{
	public string id, DisplayName;
	public GP_Participant(string name) { id = "p_" + name; DisplayName = name; }
}

public class GP_RTM_Room
{
	public GP_RTM_RoomStatus status = GP_RTM_RoomStatus.ROOM_STATUS_DELETED;
	public List<GP_Participant> participants = new List<GP_Participant>();
}

public class GP_RTM_Network_Package
{
	public byte[] buffer;
	public GP_RTM_Network_Package(byte[] buffer) { this.buffer = buffer; }
}

public class GP_Invite
{
	public string Id;
	public GP_InvitationType InvitationType;
	public GP_Participant Participant;
	public int Variant;
}

public class GooglePlayManager : SA.Common.Pattern.Singleton<GooglePlayManager>
{
	public GooglePlayerTemplate player;
}

public class GooglePlayConnection : SA.Common.Pattern.Singleton<GooglePlayConnection>
{
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived = delegate { };
	public static event Action ActionPlayerConnected = delegate { };
	public static event Action ActionPlayerDisconnected = delegate { };
	public static GPConnectionState State = GPConnectionState.STATE_DISCONNECTED;
	public bool IsConnected { get { return State == GPConnectionState.STATE_CONNECTED; } }

	public void Connect()
	{
		// Sign-in finishes inside this call, with both events fired before Connect returns,
		// whereas the plug-in's Connect answers later through these events.
		GooglePlayConnectionResult result = new GooglePlayConnectionResult();
		if (GooglePlayDevice.failNext)
		{
			GooglePlayDevice.failNext = false;
			result.code = GP_ConnectionResultCode.SIGN_IN_FAILED;
			ActionConnectionResultReceived(result);
			return;
		}
		State = GPConnectionState.STATE_CONNECTED;
		GooglePlayManager.Instance.player = new GooglePlayerTemplate { name = GooglePlayDevice.account, icon = new Texture2D(96, 96) { name = GooglePlayDevice.account } };
		Console.Out.WriteLine("googleplay signed in " + GooglePlayDevice.account);
		ActionConnectionResultReceived(result);
		ActionPlayerConnected();
	}

	public void Disconnect()
	{
		State = GPConnectionState.STATE_DISCONNECTED;
		Console.Out.WriteLine("googleplay signed out");
		ActionPlayerDisconnected();
	}
}

public class GooglePlayRTM : SA.Common.Pattern.Singleton<GooglePlayRTM>
{
	public static event Action<GP_RTM_Network_Package> ActionDataRecieved = delegate { };
	public static event Action<string> ActionP2PConnected = delegate { };
	public static event Action<string> ActionP2PDisconnected = delegate { };
	public static event Action ActionDisconnectedFromRoom = delegate { };
	public static event Action<string[]> ActionPeersDisconnected = delegate { };

	public GP_RTM_Room currentRoom = new GP_RTM_Room();
	public int variant;
	internal GP_Participant opponent;
	internal bool inboxOpen;
	int step;

	GP_Participant Me { get { return new GP_Participant(GooglePlayManager.Instance.player == null ? "" : GooglePlayManager.Instance.player.name); } }

	public void SetVariant(int v) { variant = v; }

	/// <summary>
	/// minPlayers and maxPlayers are ignored; the room waits in auto-matching until the host's
	/// opponent command joins one player.
	/// </summary>
	public void FindMatch(int minPlayers, int maxPlayers)
	{
		currentRoom = new GP_RTM_Room { status = GP_RTM_RoomStatus.ROOM_STATUS_AUTO_MATCHING };
		currentRoom.participants.Add(Me);
		Console.Out.WriteLine("rtm find match variant " + variant);
	}

	public void LeaveRoom()
	{
		if (currentRoom.status == GP_RTM_RoomStatus.ROOM_STATUS_DELETED) return;
		currentRoom = new GP_RTM_Room();
		opponent = null;
		step = 0;
		Console.Out.WriteLine("rtm left room");
		ActionDisconnectedFromRoom();
	}

	/// <summary>
	/// Nothing reaches any peer; a 17-byte packet that starts with 'p' is printed as four floats,
	/// and anything else as UTF-8 text.
	/// </summary>
	public void SendDataToAll(byte[] data, GP_RTM_PackageType type)
	{
		string shown = data.Length == 17 && data[0] == 'p'
			? string.Format(System.Globalization.CultureInfo.InvariantCulture, "p {0} {1} {2} {3}", BitConverter.ToSingle(data, 1), BitConverter.ToSingle(data, 5), BitConverter.ToSingle(data, 9), BitConverter.ToSingle(data, 13))
			: Encoding.UTF8.GetString(data);
		Console.Out.WriteLine("rtm send " + type + " " + shown);
	}

	public void AcceptInvitation(string id)
	{
		GP_Invite invite = GooglePlayInvitationManager.Instance.Take(id);
		if (invite == null) return;
		Console.Out.WriteLine("rtm accepted invitation " + id);
		currentRoom = new GP_RTM_Room { status = GP_RTM_RoomStatus.ROOM_STATUS_INVITING };
		currentRoom.participants.Add(Me);
		Join(invite.Participant);
	}

	public void DeclineInvitation(string id)
	{
		if (GooglePlayInvitationManager.Instance.Take(id) != null) Console.Out.WriteLine("rtm declined invitation " + id);
	}

	/// <summary>
	/// No invitation screen opens and nobody is invited; the player counts are only printed.
	/// </summary>
	public void OpenInvitationBoxUI(int minPlayers, int maxPlayers) { Console.Out.WriteLine("rtm invitation box: invite " + minPlayers + " to " + maxPlayers + " players"); }
	public void OpenInvitationInBoxUI() { inboxOpen = true; Console.Out.WriteLine("rtm invitation inbox"); }

	internal void Join(GP_Participant other)
	{
		opponent = other;
		if (!currentRoom.participants.Exists(p => p.DisplayName == other.DisplayName)) currentRoom.participants.Add(other);
		// Every player of the room sees the same order: by participant id.
		currentRoom.participants.Sort((a, b) => string.CompareOrdinal(a.id, b.id));
		currentRoom.status = GP_RTM_RoomStatus.ROOM_STATUS_CONNECTING;
		step = 1;
	}

	internal void Leave()
	{
		if (opponent == null) return;
		currentRoom.participants.RemoveAll(p => p.DisplayName == opponent.DisplayName);
		string id = opponent.id;
		opponent = null;
		ActionP2PDisconnected(id);
		ActionPeersDisconnected(new[] { id });
	}

	internal void Deliver(byte[] data) { ActionDataRecieved(new GP_RTM_Network_Package(data)); }

	// Connecting, then the peer connection, then active: each lasts a frame, so polling sees it.
	void Update()
	{
		if (step == 1) { step = 2; ActionP2PConnected(opponent.id); }
		else if (step == 2) { step = 0; currentRoom.status = GP_RTM_RoomStatus.ROOM_STATUS_ACTIVE; }
	}
}

public class GooglePlayInvitationManager : SA.Common.Pattern.Singleton<GooglePlayInvitationManager>
{
	public static event Action<GP_Invite> ActionInvitationReceived = delegate { };
	public static event Action<GP_Invite> ActionInvitationAccepted = delegate { };
	bool listening;
	readonly List<GP_Invite> invitations = new List<GP_Invite>();

	public void RegisterInvitationListener() { listening = true; }
	public void UnregisterInvitationListener() { listening = false; }

	internal void Receive(string from)
	{
		GP_Invite invite = new GP_Invite { Id = "inv_" + from, InvitationType = GP_InvitationType.TYPE_REALTIME, Participant = new GP_Participant(from), Variant = GooglePlayRTM.Instance.variant };
		invitations.Add(invite);
		if (listening) ActionInvitationReceived(invite);
	}

	/// <summary>The player accepts the newest pending invitation in the Google inbox.</summary>
	internal void AcceptInInbox()
	{
		if (invitations.Count > 0) ActionInvitationAccepted(invitations[invitations.Count - 1]);
	}

	internal GP_Invite Take(string id)
	{
		GP_Invite invite = invitations.Find(i => i.Id == id);
		invitations.Remove(invite);
		return invite;
	}
}

public class AndroidDialog
{
	public event Action<AndroidDialogResult> ActionComplete = delegate { };
	internal static AndroidDialog open;

	public static AndroidDialog Create(string title, string message, string yes, string no)
	{
		Console.Out.WriteLine("AndroidDialog " + title + ": " + message + " [" + yes + " / " + no + "]");
		return open = new AndroidDialog();
	}

	internal void Complete(AndroidDialogResult result) { ActionComplete(result); }
}

public class AndroidMessage
{
	public static AndroidMessage Create(string title, string message)
	{
		Console.Out.WriteLine("AndroidMessage " + title + ": " + message);
		return new AndroidMessage();
	}
}

/// <summary>The phone and the other player, as the host plays them.</summary>
public static class GooglePlayDevice
{
	public static string account = "Player";
	public static bool failNext;

	public static void Opponent(string name)
	{
		GooglePlayRTM rtm = GooglePlayRTM.Instance;
		if (rtm.currentRoom.status == GP_RTM_RoomStatus.ROOM_STATUS_AUTO_MATCHING) rtm.Join(new GP_Participant(name));
	}
	public static void OpponentLeaves() { GooglePlayRTM.Instance.Leave(); }
	public static void Peer(byte[] data) { GooglePlayRTM.Instance.Deliver(data); }
	public static void Invite(string from) { GooglePlayInvitationManager.Instance.Receive(from); }
	public static void Dialog(bool yes)
	{
		if (GooglePlayRTM.Instance.inboxOpen)
		{
			GooglePlayRTM.Instance.inboxOpen = false;
			if (yes) GooglePlayInvitationManager.Instance.AcceptInInbox();
			return;
		}
		AndroidDialog d = AndroidDialog.open;
		AndroidDialog.open = null;
		if (d != null) d.Complete(yes ? AndroidDialogResult.YES : AndroidDialogResult.NO);
	}
	public static void Reset()
	{
		account = "Player";
		failNext = false;
		AndroidDialog.open = null;
		GooglePlayConnection.State = GPConnectionState.STATE_DISCONNECTED;
	}
}
