using UnityEngine;
using System.Collections;

[AddComponentMenu("Mesh/Combine Children")]

public class CombineChildren : MonoBehaviour {

	public bool generateTriangleStrips = true;

	void Start() {
		// Find all children
		Component[] meshFilters = GetComponentsInChildren (typeof(MeshFilter));
		// Get world to local matrix
		Matrix4x4 myTransform = transform.worldToLocalMatrix;
		// Keys are materials; each value is an ArrayList of MeshInstance to merge under that
		// material.
		System.Collections.Hashtable materialToMesh = new System.Collections.Hashtable();

		// Iterate all children that have a mesh filter
		for (int i=0;i<meshFilters.Length;i++) {
			MeshFilter meshFilter = (MeshFilter)meshFilters[i];
			// Get renderer
			Renderer curRenderer = (meshFilters[i].GetComponent<Renderer>());
			// Create instance for combining
			MeshCombineUtility.MeshInstance instance = new MeshCombineUtility.MeshInstance();
			instance.mesh = meshFilter.sharedMesh;
			// We have a mesh, check that we have a renderer
			if (curRenderer != null && curRenderer.enabled && instance.mesh != null) {
				// Get matrix from world to local
				instance.transform = myTransform * meshFilter.transform.localToWorldMatrix;
				// Get materials
				Material[] materials = curRenderer.sharedMaterials;
				for ( int m=0;m<materials.Length;m++) {
					// Set submesh index
					instance.subMeshIndex = System.Math.Min(m, instance.mesh.subMeshCount - 1);
					// Add to combined
					ArrayList objects = (ArrayList)materialToMesh[materials[m]];
					if (objects != null) {
						objects.Add (instance);
					}
					else {
						objects = new ArrayList ();
						objects.Add (instance);
						materialToMesh.Add (materials[m], objects);	
					}
				}
				// Disable mesh
				curRenderer.enabled = false;
			}
		}
		// For all materials, combine meshes
		foreach (DictionaryEntry de in materialToMesh)
		{
			ArrayList elements = (ArrayList)de.Value;
			MeshCombineUtility.MeshInstance[] instances = (MeshCombineUtility.MeshInstance[])elements.ToArray(typeof(MeshCombineUtility.MeshInstance));
			// A single material puts the result on this object; several materials create one child
			// per material.
			if (materialToMesh.Count == 1) {
				// We have 1 material, add to gameobject
				if (GetComponent (typeof(MeshFilter)) == null) {
					gameObject.AddComponent (typeof(MeshFilter));
				}
				// Add mesh renderer
				if (!GetComponent<MeshRenderer> ()) {
					gameObject.AddComponent<MeshRenderer> ();
				}
				// Combine
				MeshFilter meshFilter = (MeshFilter)GetComponent (typeof(MeshFilter));
				meshFilter.mesh = MeshCombineUtility.Combine (instances, generateTriangleStrips);
				// Assign material
				GetComponent<Renderer> ().material = (Material)de.Key;
				// Enable renderer
				GetComponent<Renderer> ().enabled = true;
			} else {
				// Create gameobject
				GameObject go = new GameObject ("Combined mesh");
				// Identity local transform keeps the child in this object's space, which
				// instance.transform already targets.
				go.transform.parent = transform;
				go.transform.localScale = Vector3.one;
				go.transform.localRotation = Quaternion.identity;
				go.transform.localPosition = Vector3.zero;
				go.AddComponent (typeof(MeshFilter));
				go.AddComponent<MeshRenderer> ();
				go.GetComponent<Renderer> ().material = (Material)de.Key;
				MeshFilter meshFilter = (MeshFilter)go.GetComponent (typeof(MeshFilter));
				meshFilter.mesh = MeshCombineUtility.Combine (instances, generateTriangleStrips);
			}
		}
	}
}
