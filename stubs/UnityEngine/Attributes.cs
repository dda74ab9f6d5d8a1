// Stand-in for the Unity engine (not Unity's code): attributes the scripts put on fields and methods.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	// Marks a method that NetworkView.RPC may call by name.
	[AttributeUsage(AttributeTargets.Method)] public sealed class RPC : Attribute { }
}
