/*
 * Builds bullet-hole decals on whatever terrain or mesh a projectile hits. Start instantiates the
 * decal repository prefab. The shared DecalsMesh, the DecalsMeshCutter and the world-to-decals
 * matrix are set only when that prefab holds a DS_Decals component. Each placeDecal call then adds
 * one projector, feeds the hit geometry into the shared mesh, cuts and offsets it, and pushes the
 * result to the renderer. All decals live in one mesh, and the projector list caps it at 50 by
 * dropping the oldest first.
 */
using UnityEngine;
using System.Collections.Generic;

using Edelweiss.DecalSystem;

public class Global_BulletDecalManagement : MonoBehaviour
{
	public GameObject decalsPrefab;
	public GameObject decalRot;
	
	public float decalProjectorOffset = 0.1f;
	public Vector3 decalScale = Vector3.one;
	public float cullingAngle = 90;
	public float meshOffset = 0.001f;

	/// <summary>
	/// Kept in age order: index 0 is the oldest projector and new ones are appended. placeDecal
	/// removes from the front, so the order of this list decides which decal disappears next.
	/// </summary>
	private List<DecalProjector> m_DecalProjectors = new List<DecalProjector>();

	private DS_Decals m_Decals;
	/// <summary>
	/// Captured once in Start from the repository's transform; the terrain matrix in placeDecal is
	/// built on top of it.
	/// </summary>
	private Matrix4x4 m_WorldToDecalsMatrix;
	private DecalsMesh m_DecalsMesh;
	private DecalsMeshCutter m_DecalsMeshCutter;
	private int m_UVRectangleIndex;

	/// <summary>
	/// Steps to the next UV rectangle and wraps to 0 past the last one, e.g. with 4 rectangles
	/// index 3 becomes 0.
	/// </summary>
	void NextUVRectangleIndex()
	{	
		m_UVRectangleIndex++;
		if(m_UVRectangleIndex >= m_Decals.uvRectangles.Length)
		{
			m_UVRectangleIndex = 0;
		}
	}
	/// <summary>
	/// Takes the UV rectangle from a decal type; any value at or above the rectangle count falls
	/// back to 0, so with 3 rectangles decalType 5 uses rectangle 0.
	/// </summary>
	void GetUVRectangleIndex (int index) {
		m_UVRectangleIndex = index;
		
		if(m_UVRectangleIndex >= m_Decals.uvRectangles.Length)	{
			m_UVRectangleIndex = 0;
		}
	}
	
	void Start()
	{
		//create a prefab version per our DEFINED map, so we can have bullet splat decals ONLY on locations that make sense
		GameObject decalsRepository = Instantiate (decalsPrefab) as GameObject;
		m_Decals = decalsRepository.GetComponentInChildren<DS_Decals>();
		
		if(m_Decals == null)
		{
			Debug.LogError("The 'decalsPrefab' does not contain a 'DS_Decals' instance!");
		} else {
			m_DecalsMesh = new DecalsMesh(m_Decals);
			m_DecalsMeshCutter = new DecalsMeshCutter();
			m_WorldToDecalsMatrix = m_Decals.CachedTransform.worldToLocalMatrix;
		}
	}
	
	//place a bullet decal on the terrain or mesh that was hit
	public void placeDecal(Transform triggerObject, Collider hitCollider, ContactPoint contact, int decalType) {
		// Keeps at most 50 projectors: the oldest is removed from both the list and the mesh
		// before the new one is added.
		if(m_DecalProjectors.Count >= 50) {
			DecalProjector decalProjector2 = m_DecalProjectors[0];
			m_DecalProjectors.RemoveAt(0);
			m_DecalsMesh.RemoveProjector(decalProjector2);
		}
		
		///-----------------------------decal placement
		Vector3 newBulletHolePos = Vector3.zero;
		Vector3 newBulletHoleNormal = Vector3.zero;
		
		//create new (BULLET) decal using vars above.
		newBulletHolePos = triggerObject.position - decalProjectorOffset * -contact.normal.normalized;
		
		newBulletHoleNormal = contact.normal;
		
		Vector3 decalNormal = triggerObject.forward;
		
		Vector3 decalUpDir = - triggerObject.up;
			
		Quaternion rotation = Quaternion.identity;

		// Turns the projector's up axis onto the surface normal; this is the only rotation the
		// projectors receive.
		rotation = Quaternion.FromToRotation (Vector3.up, contact.normal);
		
		//------------spawn decals to mesh(s)
		
		//draw decal mesh onto the terrain/collider that we just hit
		TerrainCollider terrainHit = hitCollider as TerrainCollider;
		
		if(terrainHit != null) {
			//terrain
			Terrain terrain = terrainHit.GetComponent<Terrain>();

			if(terrain != null) {
				GetUVRectangleIndex (decalType);
				DecalProjector newDecalProjector = new DecalProjector(newBulletHolePos, rotation, 
				                                     decalScale, cullingAngle, meshOffset, m_UVRectangleIndex, m_UVRectangleIndex);
				m_DecalProjectors.Add(newDecalProjector);
				m_DecalsMesh.AddProjector(newDecalProjector);

				// Terrain geometry is placed by the terrain's position alone, with no rotation or
				// scale, then combined with the cached world-to-decals matrix.
				Matrix4x4 terrainMatrix = Matrix4x4.TRS(terrain.transform.position, Quaternion.identity, Vector3.one) * m_WorldToDecalsMatrix;
				m_DecalsMesh.Add(terrain, terrainMatrix);
				
				// The order matters: projector and geometry are added first, then cut to the
				// projector planes, then offset, and only then is the rendered mesh updated.
				m_DecalsMeshCutter.CutDecalsPlanes(m_DecalsMesh);
				m_DecalsMesh.OffsetActiveProjectorVertices();
				
				//wrap up the projection of decals
				m_Decals.UpdateDecalsMeshes(m_DecalsMesh);
				}
			else {
				Debug.Log("Terrain is null!");
			}
		}
		else 
		{
			//colliders
			MeshCollider meshColl = hitCollider.GetComponent<MeshCollider>();
			MeshFilter meshFilter = hitCollider.GetComponent<MeshFilter>();
			
			if(meshColl != null || meshFilter != null) 
			{
				Mesh targetMesh = null;
				// When both components exist, the MeshCollider's mesh is used rather than the
				// MeshFilter's.
				if(meshColl != null) 
				{
					targetMesh = meshColl.sharedMesh;
				} else if (meshFilter != null) 
				{
					targetMesh = meshFilter.sharedMesh;
				}
				
				if(targetMesh != null) {
					
					GetUVRectangleIndex (decalType);
					// The same index fills both UV parameters of the projector.
					DecalProjector newDecalProjector = new DecalProjector(newBulletHolePos, rotation, 
					                                                      decalScale, cullingAngle, meshOffset, m_UVRectangleIndex, m_UVRectangleIndex);
					m_DecalProjectors.Add(newDecalProjector);
					m_DecalsMesh.AddProjector(newDecalProjector);

					// The matrices come from the renderer's transform, so the hit object needs a
					// renderer for this branch.
					Matrix4x4 worldToLocalMatrix 	= hitCollider.renderer.transform.worldToLocalMatrix	;
					Matrix4x4 localToWorldMatrix 	= hitCollider.renderer.transform.localToWorldMatrix	;
					m_DecalsMesh.Add(targetMesh, worldToLocalMatrix, localToWorldMatrix);
				
					m_DecalsMeshCutter.CutDecalsPlanes(m_DecalsMesh);
					m_DecalsMesh.OffsetActiveProjectorVertices();
					
					//wrap up the projection of decals
					m_Decals.UpdateDecalsMeshes(m_DecalsMesh);
				}
			}
		}
	}
}
