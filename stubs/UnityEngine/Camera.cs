// Stand-in for the Unity engine (not Unity's code): Camera with a plain perspective projection onto the Screen.
namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
	public enum RenderingPath { UsePlayerSettings = -1, VertexLit = 0, Forward = 1, DeferredLighting = 2 }

	public sealed class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000;
		public int cullingMask { get; set; } = -1;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0);
		public RenderingPath renderingPath { get; set; } = RenderingPath.UsePlayerSettings;

		// The first enabled Camera on an active object tagged "MainCamera".
		public static Camera main {
			get {
				foreach (var go in GameObject.FindGameObjectsWithTag("MainCamera")) {
					var c = go.GetComponent<Camera>();
					if (c != null && c.enabled && go.activeInHierarchy) return c;
				}
				return null;
			}
		}
		public static Camera mainCamera => main;

		float Aspect => Screen.height > 0 ? (float)Screen.width / Screen.height : 1;
		float Focal => 1 / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

		// x and y from 0 to 1 across the view, z the distance in front of the camera.
		public Vector3 WorldToViewportPoint(Vector3 position) {
			Transform t = transform;
			Vector3 d = position - t.position;
			float x = Vector3.Dot(d, t.right), y = Vector3.Dot(d, t.up), z = Vector3.Dot(d, t.forward);
			float w = Mathf.Abs(z) < 1e-6f ? 1e-6f : z;
			return new Vector3((x * Focal / Aspect / w + 1) * 0.5f, (y * Focal / w + 1) * 0.5f, z);
		}
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
		public Ray ScreenPointToRay(Vector3 position) {
			Transform t = transform;
			float x = (Screen.width > 0 ? position.x / Screen.width * 2 - 1 : 0) * Aspect / Focal;
			float y = (Screen.height > 0 ? position.y / Screen.height * 2 - 1 : 0) / Focal;
			Vector3 d = t.right * x + t.up * y + t.forward;
			return new Ray(t.position + d * nearClipPlane, d);
		}
	}
}
