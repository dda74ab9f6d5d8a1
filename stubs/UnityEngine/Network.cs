// Stand-in for the Unity engine (not Unity's code): legacy Network, real peers between game processes over loopback TCP.
// The server is also player 0; clients talk only to it and it relays. Background threads read the sockets into a
// queue that Hooks.NetworkPoll delivers on the main thread while isMessageQueueRunning.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace UnityEngine
{
	public static class Network
	{
		internal enum K : byte { Hello, Welcome, Refuse, Rpc, Inst, Destroy, Ping, Pong, Bye }

		// One message; every kind uses the same shape (Hello carries the password in name, Welcome/Refuse a number in target).
		internal sealed class Msg
		{
			public K kind; public int sender, group, target = -1; public double time; public RPCMode mode;
			public NetworkViewID view; public string name = ""; public object[] args = Array.Empty<object>();
			public NetworkViewID[] ids = Array.Empty<NetworkViewID>(); public Vector3 pos; public Quaternion rot;
		}

		sealed class Conn
		{
			public readonly TcpClient tcp; public readonly Stream s; public readonly int session; public readonly string ip, localIp;
			public int player = -1; public bool live, dead, bye; public double ping = -1;
			public Conn(TcpClient t, int session) {
				tcp = t; t.NoDelay = true; s = t.GetStream(); this.session = session;
				ip = ((IPEndPoint)t.Client.RemoteEndPoint).Address.ToString(); localIp = ((IPEndPoint)t.Client.LocalEndPoint).Address.ToString();
			}
			public void Send(byte[] f) { lock (this) try { s.Write(f, 0, f.Length); } catch (Exception) { } }
			public void Close() { dead = true; try { tcp.Close(); } catch (Exception) { } }
		}

		static double Local => Stopwatch.GetTimestamp() / (double)Stopwatch.Frequency;   // the machine's monotonic clock, long past 0 as in a running game
		static NetworkPeerType peer;
		static int me, nextPlayer, allocated, session, madeLeft;
		static double offset, nextPing;
		static string myIp = IPAddress.Loopback.ToString();
		static TcpListener listener;
		static Conn server;
		static readonly List<Conn> clients = new List<Conn>(), socks = new List<Conn>();
		static readonly List<Msg> buffer = new List<Msg>();
		static readonly List<KeyValuePair<int, Action>> held = new List<KeyValuePair<int, Action>>();
		static readonly HashSet<int> disabled = new HashSet<int>();
		static readonly ConcurrentQueue<Action> inbox = new ConcurrentQueue<Action>(), events = new ConcurrentQueue<Action>();
		static readonly Dictionary<NetworkViewID, NetworkView> views = new Dictionary<NetworkViewID, NetworkView>();
		static readonly List<NetworkView> pendingViews = new List<NetworkView>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<int, string> ips = new Dictionary<int, string>();
		static Queue<NetworkViewID> preset; static List<NetworkViewID> made; static int madeGroup;
		internal static int listenPort;
		internal static int levelPrefix { get; private set; }

		public static NetworkPeerType peerType => peer;
		public static bool isServer => peer == NetworkPeerType.Server;
		public static bool isClient => peer == NetworkPeerType.Client;
		public static NetworkPlayer player => new NetworkPlayer(me);
		public static double time => Local + offset;
		public static int maxConnections { get; set; }
		public static string incomingPassword { get; set; } = "";
		public static bool isMessageQueueRunning { get; set; } = true;
		public static string proxyIP { get; set; } = "";
		public static int proxyPort { get; set; }
		public static NetworkPlayer[] connections {
			get {
				if (isClient) return new[] { new NetworkPlayer(0) };
				var a = new NetworkPlayer[clients.Count];
				for (int i = 0; i < a.Length; i++) a[i] = new NetworkPlayer(clients[i].player);
				return a;
			}
		}
		internal static string AddressOf(int index) => index == me ? myIp : ips.TryGetValue(index, out var s) ? s : "";

		// ---- sessions
		public static NetworkConnectionError InitializeServer(int connections, int listenPort) => InitializeServer(connections, listenPort, false);
		/// <summary>
		/// The useNat argument is ignored, and the listener binds to loopback only, so only
		/// processes on this machine can join. Unity's server listens on the network and uses NAT
		/// punchthrough when useNat is true.
		/// </summary>
		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat) {
			if (peer != NetworkPeerType.Disconnected) return NetworkConnectionError.AlreadyConnectedToAnotherServer;
			var l = new TcpListener(IPAddress.Loopback, listenPort);
			try { l.Start(); } catch (SocketException e) { Debug.LogError("Network.InitializeServer: can't listen on port " + listenPort + ": " + e.Message); return NetworkConnectionError.CreateSocketOrThreadFailure; }
			Begin(NetworkPeerType.Server);
			listener = l; Network.listenPort = listenPort; maxConnections = connections; nextPlayer = 1; myIp = IPAddress.Loopback.ToString();
			int s = session;
			Go(() => { try { while (true) Read(new Conn(l.AcceptTcpClient(), s)); } catch (Exception) { } });
			Post("OnServerInitialized", null, false);
			return NetworkConnectionError.NoError;
		}

		public static NetworkConnectionError Connect(HostData hostData) => Connect(hostData, "");
		public static NetworkConnectionError Connect(HostData hostData, string password) => Connect(hostData.ip.Length > 0 ? hostData.ip[0] : "", hostData.port, password);
		public static NetworkConnectionError Connect(string IP, int remotePort) => Connect(IP, remotePort, "");
		public static NetworkConnectionError Connect(string IP, int remotePort, string password) {
			if (peer != NetworkPeerType.Disconnected) return NetworkConnectionError.AlreadyConnectedToAnotherServer;
			if (string.IsNullOrEmpty(IP)) return NetworkConnectionError.EmptyConnectTarget;
			Begin(NetworkPeerType.Connecting);
			int s = session;
			Go(() => {
				Conn c;
				try { c = new Conn(new TcpClient(IP, remotePort), s); }
				catch (Exception) { inbox.Enqueue(() => { if (s == session) { End(); Broadcast("OnFailedToConnect", NetworkConnectionError.ConnectionFailed, true); } }); return; }
				inbox.Enqueue(() => { if (s == session) server = c; else c.Close(); });
				c.Send(Encode(new Msg { kind = K.Hello, name = password ?? "" }));
				Read(c);
			});
			return NetworkConnectionError.NoError;
		}

		public static void Disconnect() => Disconnect(200);
		/// <summary>
		/// The timeout is ignored here: the Bye messages are written and every socket is closed at
		/// once. Unity waits up to that many milliseconds for the disconnection notifications to be
		/// sent.
		/// </summary>
		public static void Disconnect(int timeout) {
			if (peer == NetworkPeerType.Disconnected) return;
			bool was = peer != NetworkPeerType.Connecting;
			var bye = Encode(new Msg { kind = K.Bye });
			if (isServer) { foreach (var c in clients) c.Send(bye); MasterServer.UnregisterHost(); } else server?.Send(bye);
			if (was) Broadcast("OnDisconnectedFromServer", NetworkDisconnection.Disconnected, true);   // still the server (or client) while it runs
			End();
		}

		public static void CloseConnection(NetworkPlayer target, bool sendDisconnectionNotification) {
			if (isClient && target.index == 0) { Disconnect(); return; }
			var c = clients.Find(x => x.player == target.index);
			if (c == null) return;
			if (sendDisconnectionNotification) c.Send(Encode(new Msg { kind = K.Bye }));
			c.Close(); clients.Remove(c);
			Post("OnPlayerDisconnected", target, true);
			MasterServer.Refresh();
		}

		static void Begin(NetworkPeerType kind) {
			session++; peer = kind; me = 0;
			isMessageQueueRunning = true; disabled.Clear(); held.Clear(); buffer.Clear(); clients.Clear(); ips.Clear();
			while (inbox.TryDequeue(out _)) { }
		}
		static void End() {
			lock (socks) { foreach (var c in socks) c.Close(); socks.Clear(); }
			listener?.Stop(); listener = null; server = null;
			clients.Clear(); buffer.Clear(); held.Clear(); ips.Clear();
			peer = NetworkPeerType.Disconnected; me = -1; session++;   // no player of the ended session stays "mine"
		}

		// ---- ids and views
		public static NetworkViewID AllocateViewID() => new NetworkViewID(me, ++allocated);

		internal static void Pend(NetworkView v) { v.pending = true; pendingViews.Add(v); }
		// A clone made by Network.Instantiate gets the ids its sender allocated; other clones wait for a scene id.
		internal static void Cloned(NetworkView v) {
			if (madeLeft <= 0) { Pend(v); return; }
			madeLeft--; v.group = madeGroup;
			if (preset != null) { if (preset.Count > 0) Register(v, preset.Dequeue()); }
			else { var id = AllocateViewID(); made.Add(id); Register(v, id); }
		}
		// Views built into a scene (or cloned outside Network.Instantiate) get an id from their object's name and the
		// first free ordinal among live views of that name, so every peer that builds the same scene agrees.
		internal static void AssignPending() {
			if (pendingViews.Count == 0) return;
			var list = pendingViews.ToArray(); pendingViews.Clear();
			foreach (var v in list) {
				if (!v.pending || v.dead) continue;
				var go = v.gameObject;
				if (ReferenceEquals(go, null)) { pendingViews.Add(v); continue; }
				v.pending = false;
				if (Host.IsAsset(go)) continue;
				uint h = 2166136261; foreach (char ch in go.name) h = (h ^ ch) * 16777619;
				int k = 1; NetworkViewID id;
				do id = new NetworkViewID(0, -(int)(h % (1 << 20) * 2048 + k++)); while (Live(id) != null);
				Register(v, id);
			}
		}
		internal static void Register(NetworkView v, NetworkViewID id) {
			if (views.TryGetValue(v.id, out var old) && ReferenceEquals(old, v)) views.Remove(v.id);
			v.id = id; v.pending = false;
			if (id != NetworkViewID.unassigned) views[id] = v;
		}
		static NetworkView Live(NetworkViewID id) => views.TryGetValue(id, out var v) && v && v.gameObject ? v : null;
		internal static NetworkView FindView(NetworkViewID id) { AssignPending(); var v = Live(id); if (v == null) views.Remove(id); return v; }

		// ---- RPCs
		internal static Msg NewRpc(NetworkView v, string name, object[] args, int target, RPCMode mode) =>
			new Msg { kind = K.Rpc, sender = me, time = time, view = v.viewID, name = name, args = args ?? Array.Empty<object>(), target = target, mode = mode, group = v.group };

		// Runs an RPC on every script of the view's object that has the method, with a trailing NetworkMessageInfo when it takes one.
		internal static void Run(Msg m, NetworkView v) {
			if (ReferenceEquals(v, null)) v = FindView(m.view);
			if (v == null) { Debug.LogWarning("RPC '" + m.name + "' for " + m.view + ": no such NetworkView here"); return; }
			var more = new object[m.args.Length + 1];
			m.args.CopyTo(more, 0); more[m.args.Length] = new NetworkMessageInfo(new NetworkPlayer(m.sender), m.time, v);
			bool any = false;
			foreach (var b in v.gameObject.GetComponents<MonoBehaviour>()) any |= Messaging.Call(b, m.name, m.args) || Messaging.Call(b, m.name, more);
			if (!any) Debug.LogError("RPC call failed: no method '" + m.name + "' taking these arguments on " + v.gameObject.name);
		}

		// Sends a message this peer made: a client to the server, the server to its clients (buffering it when asked).
		internal static void Out(Msg m) {
			if (peer != NetworkPeerType.Server && peer != NetworkPeerType.Client) return;
			foreach (var a in m.args) if (!(a is null or int or float or bool or string or Vector3 or Quaternion or NetworkViewID or NetworkPlayer)) { Debug.LogError("RPC '" + m.name + "': an argument of type " + a.GetType().Name + " can't be sent"); return; }
			Action send = () => { if (isClient) server?.Send(Encode(m)); else if (m.target > 0) To(m.target, m); else Relay(m, null); };
			if (disabled.Contains(m.group)) held.Add(new KeyValuePair<int, Action>(m.group, send)); else send();
		}
		static void To(int player, Msg m) => clients.Find(c => c.player == player)?.Send(Encode(m));
		static void Relay(Msg m, Conn from) {
			var f = Encode(m);
			foreach (var c in clients) if (c != from) c.Send(f);
			if (m.kind == K.Inst || m.kind == K.Rpc && m.target < 0 && (m.mode == RPCMode.AllBuffered || m.mode == RPCMode.OthersBuffered)) buffer.Add(m);
		}

		public static void SetSendingEnabled(int group, bool enabled) {
			if (!enabled) { disabled.Add(group); return; }
			disabled.Remove(group);
			var go = held.FindAll(h => h.Key == group);
			held.RemoveAll(h => h.Key == group);
			foreach (var h in go) h.Value();
		}
		/// <summary>
		/// In this stub the prefix is only stored, and the messages encoded here don't carry it.
		/// Unity prefixes view ids with it and drops messages that carry a different level prefix.
		/// </summary>
		public static void SetLevelPrefix(int prefix) => levelPrefix = prefix;
		public static void RemoveRPCs(NetworkPlayer playerID) => buffer.RemoveAll(m => m.sender == playerID.index);
		public static void RemoveRPCs(NetworkViewID viewID) => buffer.RemoveAll(m => m.view == viewID || Array.IndexOf(m.ids, viewID) >= 0);
		public static void RemoveRPCsInGroup(int group) => buffer.RemoveAll(m => m.group == group);

		public static int GetAveragePing(NetworkPlayer target) {
			if (target.index == me) return 0;
			var c = isClient ? (target.index == 0 ? server : null) : clients.Find(x => x.player == target.index);
			return c == null || c.ping < 0 ? -1 : (int)Math.Round(c.ping * 1000);
		}

		// ---- objects on every peer
		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group) {
			var p = prefab as GameObject ?? (prefab as Component)?.gameObject;
			if (p == null) { Debug.LogError("Network.Instantiate: the prefab is missing"); return null; }
			prefabs[p.name] = p;
			var m = new Msg { kind = K.Inst, sender = me, time = time, group = group, name = p.name, pos = position, rot = rotation };
			var outer = (made, madeLeft, madeGroup);
			made = new List<NetworkViewID>(); madeLeft = p.GetComponentsInChildren<NetworkView>(true).Length; madeGroup = group;
			Object o;
			try { o = Object.Instantiate(prefab, position, rotation); m.ids = made.ToArray(); } finally { (made, madeLeft, madeGroup) = outer; }
			if (m.ids.Length > 0) m.view = m.ids[0];
			Instantiated(o, m);
			Out(m);
			return o;
		}
		static void Spawn(Msg m) {
			if (!prefabs.TryGetValue(m.name, out var p) || p == null) p = Host.objects.Find(g => !g.dead && g.asset && g.transform.parent == null && g.name == m.name);
			if (p == null) { Debug.LogError("Network.Instantiate: no prefab named '" + m.name + "' here"); return; }
			var outer = (preset, madeLeft, madeGroup);
			preset = new Queue<NetworkViewID>(m.ids); madeLeft = m.ids.Length; madeGroup = m.group;
			Object o;
			try { o = Object.Instantiate(p, m.pos, m.rot); } finally { (preset, madeLeft, madeGroup) = outer; }
			Instantiated(o, m);
		}
		static void Instantiated(Object o, Msg m) {
			var go = o as GameObject ?? (o as Component)?.gameObject;
			if (go) Messaging.Send(go, "OnNetworkInstantiate", new NetworkMessageInfo(new NetworkPlayer(m.sender), m.time, go.networkView), true, SendMessageOptions.DontRequireReceiver);
		}

		public static void Destroy(NetworkViewID viewID) {
			var v = FindView(viewID);
			if (v != null) Object.Destroy(v.gameObject);
			Out(new Msg { kind = K.Destroy, sender = me, time = time, view = viewID, group = v != null ? v.group : 0 });
		}
		public static void Destroy(GameObject gameObject) {
			var v = gameObject ? gameObject.networkView : null;
			if (v != null) Destroy(v.viewID); else if (gameObject) Object.Destroy(gameObject);
		}
		public static void DestroyPlayerObjects(NetworkPlayer playerID) {
			var ids = new List<NetworkViewID>();
			foreach (var id in views.Keys) if (id.id > 0 && id.player == playerID.index && Live(id) != null) ids.Add(id);
			foreach (var id in ids) Destroy(id);
		}

		// ---- the main-thread side
		internal static void Post(string message, object value, bool hasValue) => events.Enqueue(() => Broadcast(message, value, hasValue));
		internal static void Broadcast(string message, object value, bool hasValue) {
			foreach (var go in new List<GameObject>(Host.AllGameObjects())) Messaging.Send(go, message, value, hasValue, SendMessageOptions.DontRequireReceiver);
		}

		internal static void Poll() {
			AssignPending();
			while (events.TryDequeue(out var e)) e();
			while (isMessageQueueRunning && inbox.TryDequeue(out var a)) a();
			if (Local < nextPing) return;
			nextPing = Local + 1;
			var f = Encode(new Msg { kind = K.Ping, time = Local });
			server?.Send(f);
			foreach (var c in clients) c.Send(f);
		}

		static void Receive(Conn c, Msg m) {
			if (c.dead || c.session != session) return;
			if (isServer) {
				if (m.kind == K.Hello) { Accept(c, m.name); return; }
				if (!c.live) return;
				m.sender = c.player;
				if (m.kind == K.Rpc && (m.target == 0 || m.target < 0 && m.mode == RPCMode.Server)) Run(m, null);
				else if (m.kind == K.Rpc && m.target > 0) To(m.target, m);
				else if (m.kind == K.Rpc || m.kind == K.Inst || m.kind == K.Destroy) {
					if (m.kind == K.Rpc) Run(m, null); else if (m.kind == K.Inst) Spawn(m); else Kill(m.view);
					Relay(m, c);
				}
			} else if (c == server) {
				switch (m.kind) {
					case K.Welcome:
						c.live = true; peer = NetworkPeerType.Client; me = m.target; offset = m.time - Local; myIp = c.localIp; ips[0] = c.ip;
						Broadcast("OnConnectedToServer", null, false); break;
					case K.Refuse: End(); Broadcast("OnFailedToConnect", (NetworkConnectionError)m.target, true); break;
					case K.Rpc: Run(m, null); break;
					case K.Inst: Spawn(m); break;
					case K.Destroy: Kill(m.view); break;
				}
			}
		}
		static void Kill(NetworkViewID id) { var v = FindView(id); if (v != null) Object.Destroy(v.gameObject); }

		static void Accept(Conn c, string password) {
			var err = !string.IsNullOrEmpty(incomingPassword) && password != incomingPassword ? NetworkConnectionError.InvalidPassword
				: clients.Count >= maxConnections ? NetworkConnectionError.TooManyConnectedPlayers : NetworkConnectionError.NoError;
			if (err != NetworkConnectionError.NoError) { c.Send(Encode(new Msg { kind = K.Refuse, target = (int)err })); c.Close(); return; }
			c.player = nextPlayer++; c.live = true; clients.Add(c); ips[c.player] = c.ip;
			c.Send(Encode(new Msg { kind = K.Welcome, target = c.player, time = time }));
			foreach (var b in buffer) c.Send(Encode(b));
			Broadcast("OnPlayerConnected", new NetworkPlayer(c.player), true);
			MasterServer.Refresh();
		}

		static void Closed(Conn c) {
			if (c.dead || c.session != session) return;
			c.Close();
			if (isServer && c.live) {
				clients.Remove(c);
				Broadcast("OnPlayerDisconnected", new NetworkPlayer(c.player), true);
				MasterServer.Refresh();
			} else if (c == server) {
				bool was = isClient; End();
				if (was) Broadcast("OnDisconnectedFromServer", c.bye ? NetworkDisconnection.Disconnected : NetworkDisconnection.LostConnection, true);
				else Broadcast("OnFailedToConnect", NetworkConnectionError.ConnectionFailed, true);
			}
		}

		// ---- the socket side (background threads)
		static void Go(ThreadStart f) => new Thread(f) { IsBackground = true }.Start();
		static void Read(Conn c) {
			lock (socks) socks.Add(c);
			Go(() => {
				try {
					var r = new BinaryReader(c.s);
					while (true) {
						var m = Decode(r.ReadBytes(r.ReadInt32()));
						if (m.kind == K.Ping) { m.kind = K.Pong; c.Send(Encode(m)); }
						else if (m.kind == K.Pong) { double rtt = Local - m.time; c.ping = c.ping < 0 ? rtt : c.ping * 0.75 + rtt * 0.25; }
						else if (m.kind == K.Bye) c.bye = true;
						else inbox.Enqueue(() => Receive(c, m));
					}
				} catch (Exception) { }
				inbox.Enqueue(() => Closed(c));
			});
		}

		static byte[] Encode(Msg m) {
			var ms = new MemoryStream(); var w = new BinaryWriter(ms);
			w.Write(0); w.Write((byte)m.kind); w.Write(m.sender); w.Write(m.group); w.Write(m.target); w.Write(m.time); w.Write((byte)m.mode);
			Arg(w, m.view); w.Write(m.name ?? "");
			w.Write(m.args.Length); foreach (var a in m.args) Arg(w, a);
			w.Write(m.ids.Length); foreach (var id in m.ids) Arg(w, id);
			Arg(w, m.pos); Arg(w, m.rot); w.Flush();
			var b = ms.ToArray(); BitConverter.TryWriteBytes(b.AsSpan(0, 4), b.Length - 4);
			return b;
		}
		static Msg Decode(byte[] b) {
			var r = new BinaryReader(new MemoryStream(b));
			var m = new Msg { kind = (K)r.ReadByte(), sender = r.ReadInt32(), group = r.ReadInt32(), target = r.ReadInt32(), time = r.ReadDouble(), mode = (RPCMode)r.ReadByte(), view = (NetworkViewID)ReadArg(r), name = r.ReadString() };
			m.args = new object[r.ReadInt32()]; for (int i = 0; i < m.args.Length; i++) m.args[i] = ReadArg(r);
			m.ids = new NetworkViewID[r.ReadInt32()]; for (int i = 0; i < m.ids.Length; i++) m.ids[i] = (NetworkViewID)ReadArg(r);
			m.pos = (Vector3)ReadArg(r); m.rot = (Quaternion)ReadArg(r);
			return m;
		}
		static void Arg(BinaryWriter w, object a) {
			switch (a) {
				case int i: w.Write((byte)1); w.Write(i); break;
				case float f: w.Write((byte)2); w.Write(f); break;
				case bool x: w.Write((byte)3); w.Write(x); break;
				case string s: w.Write((byte)4); w.Write(s); break;
				case Vector3 v: w.Write((byte)5); w.Write(v.x); w.Write(v.y); w.Write(v.z); break;
				case Quaternion q: w.Write((byte)6); w.Write(q.x); w.Write(q.y); w.Write(q.z); w.Write(q.w); break;
				case NetworkViewID id: w.Write((byte)7); w.Write(id.player); w.Write(id.id); break;
				case NetworkPlayer p: w.Write((byte)8); w.Write(p.index); break;
				default: w.Write((byte)0); break;
			}
		}
		static object ReadArg(BinaryReader r) {
			switch (r.ReadByte()) {
				case 1: return r.ReadInt32();
				case 2: return r.ReadSingle();
				case 3: return r.ReadBoolean();
				case 4: return r.ReadString();
				case 5: return new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
				case 6: return new Quaternion(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
				case 7: return new NetworkViewID(r.ReadInt32(), r.ReadInt32());
				case 8: return new NetworkPlayer(r.ReadInt32());
				default: return null;
			}
		}
	}

	internal static partial class Hooks
	{
		static partial void NetworkPoll() => Network.Poll();
	}
}
