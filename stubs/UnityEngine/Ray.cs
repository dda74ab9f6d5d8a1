// Stand-in for the Unity engine (not Unity's code): Ray, an origin and a unit direction.
namespace UnityEngine
{
	public struct Ray
	{
		Vector3 _o, _d;
		public Ray(Vector3 origin, Vector3 direction) { _o = origin; _d = direction.normalized; }
		public Vector3 origin { get => _o; set => _o = value; }
		public Vector3 direction { get => _d; set => _d = value.normalized; }
		public Vector3 GetPoint(float distance) => _o + _d * distance;
		public override string ToString() => "Origin: " + _o + ", Dir: " + _d;
	}
}
