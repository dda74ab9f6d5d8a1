// Stand-in for the Unity engine (not Unity's code): the points where the player loop (Host)
// hands each frame to a subsystem. Each subsystem implements its own partial method in its own file.
using System.Collections.Generic;

namespace UnityEngine
{
	internal static partial class Hooks
	{
		static partial void InputBeginFrame();                              // Input.cs: key/mouse edges of this frame
		static partial void InputEndFrame();                                // Input.cs: clear this frame's edges
		static partial void NetworkPoll();                                  // Network.cs: deliver what peers sent
		static partial void PhysicsStep(float fixedDeltaTime);              // Physics.cs: after each FixedUpdate pass
		static partial void AnimationStep(float deltaTime);                 // Animation.cs: advance playing states
		static partial void GuiPass(List<MonoBehaviour> withOnGUI);         // GUI.cs: run OnGUI for events and once to draw
		static partial void LevelUnloaded();                                // any subsystem that keeps per-scene state

		internal static void BeginFrame() { InputBeginFrame(); NetworkPoll(); }
		internal static void EndFrame() { InputEndFrame(); }
		internal static void FixedStep(float dt) { PhysicsStep(dt); }
		internal static void Animate(float dt) { AnimationStep(dt); }
		internal static void Gui(List<MonoBehaviour> withOnGUI) { GuiPass(withOnGUI); }
		internal static void Unloaded() { LevelUnloaded(); }
	}
}
