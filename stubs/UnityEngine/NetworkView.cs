// Stand-in for the Unity engine (not Unity's code): NetworkView, the component through which RPCs reach an object on every peer.
namespace UnityEngine
{
	public class NetworkView : Behaviour
	{
		internal NetworkViewID id;
		internal bool pending;   // waits for a scene id (given once its object is built and named)
		public int group;

		public NetworkView() => Network.Pend(this);

		public NetworkViewID viewID { get { Network.AssignPending(); return id; } set => Network.Register(this, value); }
		public NetworkPlayer owner => viewID.owner;
		public bool isMine => viewID.isMine;

		// All/AllBuffered and one's own player run here at once; the rest goes to the peers.
		public void RPC(string name, RPCMode mode, params object[] args) {
			var m = Network.NewRpc(this, name, args, -1, mode);
			if (mode == RPCMode.All || mode == RPCMode.AllBuffered) Network.Run(m, this);
			if (mode != RPCMode.Server || !Network.isServer) Network.Out(m);
		}
		public void RPC(string name, NetworkPlayer target, params object[] args) {
			var m = Network.NewRpc(this, name, args, target.index, RPCMode.Server);
			if (target == Network.player) Network.Run(m, this); else Network.Out(m);
		}

		public static NetworkView Find(NetworkViewID viewID) => Network.FindView(viewID);

		internal override void CloneState() { id = default; pending = false; Network.Cloned(this); }
	}
}
