// Stand-in for NetworkRigidbody (script of Unity's networking example project, not its code): the component
// the game finds on vehicles and players to switch off; nothing else of it is used.
using UnityEngine;

public class NetworkRigidbody : MonoBehaviour {
}
