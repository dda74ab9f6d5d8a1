// Stand-in for the Unity engine (not Unity's code): legacy Animation with named AnimationStates whose time advances while they play.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum AnimationBlendMode { Blend, Additive }
	public enum AnimationCullingType { AlwaysAnimate, BasedOnRenderers, BasedOnClipBounds, BasedOnUserBounds }

	public sealed class AnimationClip : Object
	{
		public float length { get; private set; }
		public WrapMode wrapMode { get; set; }
		// Not Unity's signature: a blank clip of the given length in seconds.
		public static AnimationClip Create(string name, float length) => new AnimationClip { name = name, length = length };
	}

	public sealed class AnimationState : TrackedReference
	{
		internal float fadeTo, fadeSpeed;
		internal bool fading;
		internal List<Transform> mixing = new List<Transform>();
		public string name { get; set; }
		public AnimationClip clip { get; internal set; }
		public bool enabled { get; set; }
		public float time { get; set; }
		public float speed { get; set; } = 1;
		public float weight { get; set; }
		public int layer { get; set; }
		public WrapMode wrapMode { get; set; }
		public AnimationBlendMode blendMode { get; set; }
		public float length => clip != null ? clip.length : 0;
		public float normalizedTime { get => length > 0 ? time / length : 0; set => time = value * length; }
		/// <summary>
		/// The recursive argument is ignored and only this transform is recorded; Unity with
		/// recursive true mixes in all of its children as well.
		/// </summary>
		public void AddMixingTransform(Transform mix, bool recursive = true) => mixing.Add(mix);
		internal AnimationState Copy() { var s = (AnimationState)MemberwiseClone(); s.mixing = new List<Transform>(mixing); return s; }

		internal void Halt() { enabled = fading = false; time = weight = 0; }
		internal void FadeTo(float target, float fadeLength) {
			fadeTo = target;
			fading = fadeLength > 0 && weight != target;
			if (fading) fadeSpeed = Mathf.Abs(target - weight) / fadeLength;
			else if (target > 0) weight = target;
			else Halt();
		}
		internal void Advance(float dt) {
			if (fading) {
				weight = Mathf.MoveTowards(weight, fadeTo, fadeSpeed * dt);
				if (weight == fadeTo) { fading = false; if (fadeTo <= 0) { Halt(); return; } }
			}
			time += dt * speed;
			// Once (and Default, which is Once here) stops and rewinds at the end; Loop, PingPong and ClampForever run on.
			if ((wrapMode == WrapMode.Once || wrapMode == WrapMode.Default) && (speed > 0 && time >= length || speed < 0 && time <= 0)) Halt();
		}
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		public AnimationClip clip { get; set; }
		public AnimationCullingType cullingType { get; set; }
		public AnimationState this[string name] => states.Find(s => s.name == name);
		public bool isPlaying => states.Exists(s => s.enabled);
		public IEnumerator GetEnumerator() => states.ToArray().GetEnumerator();
		public void AddClip(AnimationClip clip, string newName) {
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState { name = newName, clip = clip, wrapMode = clip.wrapMode });
		}
		public bool IsPlaying(string name) { var s = this[name]; return s != null && s.enabled; }
		public bool Play() => clip != null && Play(clip.name);
		public bool Play(string animation) {
			var s = this[animation];
			if (s == null) return false;
			foreach (var o in states) if (o != s && o.layer == s.layer) o.Halt();
			s.enabled = true; s.fading = false; s.weight = 1;
			return true;
		}
		public void CrossFade(string animation, float fadeLength = 0.3f) {
			var s = this[animation];
			if (s == null) return;
			foreach (var o in states) if (o != s && o.layer == s.layer && o.enabled) o.FadeTo(0, fadeLength);
			Blend(animation, 1, fadeLength);
		}
		public void Blend(string animation, float targetWeight = 1, float fadeLength = 0.3f) {
			var s = this[animation];
			if (s == null) return;
			if (!s.enabled) { s.enabled = true; s.weight = 0; }
			s.FadeTo(targetWeight, fadeLength);
		}
		public void Stop() { foreach (var s in states) s.Halt(); }
		public void Stop(string name) => this[name]?.Halt();
		internal void Advance(float dt) { foreach (var s in states.ToArray()) if (s.enabled) s.Advance(dt); }
		internal override void CloneState() { base.CloneState(); states = states.ConvertAll(s => s.Copy()); }
	}

	internal static partial class Hooks
	{
		static partial void AnimationStep(float deltaTime) {
			// cullingType is not consulted here; Unity can skip updating an animation that no
			// renderer shows.
			foreach (Animation a in Physics.Active<Animation>()) if (a.enabled) a.Advance(deltaTime);
		}
	}
}
