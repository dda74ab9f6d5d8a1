// Stand-in for the Edelweiss Decal System (asset-store package, not its code): projectors that lay decal quads on
// the surfaces they hit, kept in one decals mesh. The stand-in's terrains and meshes carry no vertices, so each
// surface is taken as the plane the projector faces; the quad is then cut to the projector's box and offset.
using System.Collections.Generic;
using UnityEngine;

namespace DecalSystem {
	// Only named by a using directive of the game's; nothing of it is used.
	internal static class Placeholder { }
}

namespace Edelweiss.DecalSystem {
	/// A box at Position, turned by Rotation (its up axis is the projection direction, reversed), sized by Scale.
	public class DecalProjector {
		public Vector3 Position, Scale;
		public Quaternion Rotation;
		public float CullingAngle, MeshOffset;
		public int UV1RectangleIndex, UV2RectangleIndex;
		internal List<Vector3> vertices = new List<Vector3>();

		public DecalProjector(Vector3 position, Quaternion rotation, Vector3 scale, float cullingAngle, float meshOffset, int uv1RectangleIndex, int uv2RectangleIndex) {
			Position = position; Rotation = rotation; Scale = scale; CullingAngle = cullingAngle; MeshOffset = meshOffset;
			UV1RectangleIndex = uv1RectangleIndex; UV2RectangleIndex = uv2RectangleIndex;
		}

		internal Vector3 Right { get { return Rotation * Vector3.right; } }
		internal Vector3 Up { get { return Rotation * Vector3.up; } }
		internal Vector3 Forward { get { return Rotation * Vector3.forward; } }
	}

	/// The projectors of one DS_Decals and the geometry each laid down; the last one added is the active one.
	public class DecalsMesh {
		public readonly DS_Decals Decals;
		public readonly List<DecalProjector> Projectors = new List<DecalProjector>();
		internal DecalProjector active;

		public DecalsMesh(DS_Decals decals) { Decals = decals; }

		public void AddProjector(DecalProjector projector) { Projectors.Add(projector); active = projector; projector.vertices.Clear(); }

		public void RemoveProjector(DecalProjector projector) {
			Projectors.Remove(projector);
			if (active == projector) active = null;
		}

		public void Add(Terrain terrain, Matrix4x4 terrainToDecalsMatrix) { AddSurface(); }
		public void Add(Mesh mesh, Matrix4x4 worldToMeshMatrix, Matrix4x4 meshToWorldMatrix) { AddSurface(); }

		// Two triangles spanning the projector's box across its up axis, through its centre.
		void AddSurface() {
			if (active == null) return;
			Vector3 x = active.Right * active.Scale.x, z = active.Forward * active.Scale.z;
			foreach (Vector3 corner in new Vector3[] { -x - z, -x + z, x + z, -x - z, x + z, x - z })
				active.vertices.Add(active.Position + corner * 0.5f);
		}

		/// Moves the active projector's vertices off the surface by its MeshOffset, against z-fighting.
		public void OffsetActiveProjectorVertices() {
			if (active == null) return;
			for (int i = 0; i < active.vertices.Count; i++) active.vertices[i] += active.Up * active.MeshOffset;
		}
	}

	public class DecalsMeshCutter {
		/// Cuts the active projector's geometry to the six planes of its box (each vertex is pulled inside).
		public void CutDecalsPlanes(DecalsMesh decalsMesh) {
			DecalProjector p = decalsMesh.active;
			if (p == null) return;
			for (int i = 0; i < p.vertices.Count; i++) {
				Vector3 d = p.vertices[i] - p.Position;
				float x = Clamp(Vector3.Dot(d, p.Right), p.Scale.x), y = Clamp(Vector3.Dot(d, p.Up), p.Scale.y), z = Clamp(Vector3.Dot(d, p.Forward), p.Scale.z);
				p.vertices[i] = p.Position + p.Right * x + p.Up * y + p.Forward * z;
			}
		}

		static float Clamp(float v, float size) { return Mathf.Clamp(v, -size * 0.5f, size * 0.5f); }
	}

	/// The decals object of a map: its UV rectangles (one per decal kind) and the mesh shown, as triangle
	/// vertices in world space with each vertex's UV rectangle index.
	public class DS_Decals : MonoBehaviour {
		public Rect[] uvRectangles = new Rect[0];
		public Vector3[] vertices = new Vector3[0];
		public int[] uvRectangleIndices = new int[0];

		public Transform CachedTransform { get { return transform; } }

		public void UpdateDecalsMeshes(DecalsMesh decalsMesh) {
			List<Vector3> all = new List<Vector3>();
			List<int> uv = new List<int>();
			foreach (DecalProjector p in decalsMesh.Projectors)
				foreach (Vector3 v in p.vertices) { all.Add(v); uv.Add(p.UV1RectangleIndex); }
			vertices = all.ToArray();
			uvRectangleIndices = uv.ToArray();
		}
	}
}
