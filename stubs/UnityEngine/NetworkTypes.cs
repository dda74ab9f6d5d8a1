// Stand-in for the Unity engine (not Unity's code): the small types of legacy networking (players, view ids, message info, modes, events).
namespace UnityEngine
{
	public enum RPCMode { Server, Others, All, OthersBuffered, AllBuffered }
	public enum NetworkPeerType { Disconnected, Server, Client, Connecting }
	public enum NetworkDisconnection { LostConnection, Disconnected }
	public enum NetworkConnectionError { NoError, ConnectionFailed, AlreadyConnectedToAnotherServer, CreateSocketOrThreadFailure, EmptyConnectTarget, TooManyConnectedPlayers, InvalidPassword }
	public enum MasterServerEvent { RegistrationFailedNoServer, RegistrationSucceeded, HostListReceived }

	// A peer of the session: 0 is the server, clients count up from 1 in the order they joined.
	public struct NetworkPlayer
	{
		internal int index;
		internal NetworkPlayer(int index) { this.index = index; }
		public string ipAddress { get { return Network.AddressOf(index); } }
		public static bool operator ==(NetworkPlayer a, NetworkPlayer b) { return a.index == b.index; }
		public static bool operator !=(NetworkPlayer a, NetworkPlayer b) { return a.index != b.index; }
		public override bool Equals(object o) { return o is NetworkPlayer p && p.index == index; }
		public override int GetHashCode() { return index; }
		public override string ToString() { return index.ToString(); }
	}

	// The id of a NetworkView, the same on every peer: allocated ones (id > 0) belong to the player who
	// allocated them; scene ones (id < 0) come from the object's name and belong to the server.
	public struct NetworkViewID
	{
		internal int player, id;
		internal NetworkViewID(int player, int id) { this.player = player; this.id = id; }
		public static NetworkViewID unassigned { get { return default(NetworkViewID); } }
		public bool isMine { get { return player == Network.player.index; } }
		public NetworkPlayer owner { get { return new NetworkPlayer(player); } }
		public static bool operator ==(NetworkViewID a, NetworkViewID b) { return a.player == b.player && a.id == b.id; }
		public static bool operator !=(NetworkViewID a, NetworkViewID b) { return !(a == b); }
		public override bool Equals(object o) { return o is NetworkViewID v && v == this; }
		public override int GetHashCode() { return id * 31 + player; }
		public override string ToString() { return id == 0 ? "Unassigned" : id > 0 ? "AllocatedID: " + player + "." + id : "SceneID: " + (-id); }
	}

	public struct NetworkMessageInfo
	{
		NetworkPlayer _sender; double _time; NetworkView _view;
		internal NetworkMessageInfo(NetworkPlayer sender, double timestamp, NetworkView view) { _sender = sender; _time = timestamp; _view = view; }
		public NetworkPlayer sender { get { return _sender; } }
		public double timestamp { get { return _time; } }
		public NetworkView networkView { get { return _view; } }
	}

	// Named by OnSerializeNetworkView; nothing streams through it.
	public class BitStream { }
}
