using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class SkinnedMeshCombiner : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		SkinnedMeshRenderer [] SkinnedMeshRendererArray = GetComponentsInChildren<SkinnedMeshRenderer> ();
		

		
		List<Transform> boneList = new List<Transform> ();
		List<BoneWeight> weightsList = new List<BoneWeight> ();
		List<CombineInstance> combineList = new List<CombineInstance> ();
		List<Texture2D> textureList = new List<Texture2D> ();
		
		int totalSubmesh = 0;
		// Counts submeshes to size the offset array; indexing below uses the renderer index, which
		// is never more than this.
		foreach (SkinnedMeshRenderer smr in SkinnedMeshRendererArray) {
			totalSubmesh += smr.sharedMesh.subMeshCount;
		}
		int [] submeshoffset = new int[totalSubmesh];
		
		int bonesOffset = 0;
		for (int i = 0; i < SkinnedMeshRendererArray.Length; i++) {
			SkinnedMeshRenderer smr = SkinnedMeshRendererArray [i];
			BoneWeight [] meshBoneweight = smr.sharedMesh.boneWeights;
			
			//Iterate through all bone weights in our skinned mesh.
			foreach (BoneWeight boneWeight in meshBoneweight) {
				//Copy the BoneWeight structure so we can make changes to it.
				BoneWeight bw = boneWeight;
				
				//As weight index now points to our boneList, it must adjust (add) its 4 references into this list.
				bw.boneIndex0 += bonesOffset;
				bw.boneIndex1 += bonesOffset;
				bw.boneIndex2 += bonesOffset;
				bw.boneIndex3 += bonesOffset;
				//Add adjusted BoneWeight structure to our boneWeight list.
				weightsList.Add (bw);
			}
			bonesOffset += smr.bones.Length;
			
			//Gather up all bones this skinned mesh uses into our boneList.
			foreach (Transform bone in smr.bones)
				boneList.Add (bone);
			
			//If this sub mesh has a texture add it to the texture2D array so we can pack it later
			// (a blank one stands in for a missing texture, so each mesh keeps its own atlas rect)
			if (smr.renderer.material.mainTexture != null) {
				textureList.Add (smr.renderer.material.mainTexture as Texture2D);
			} else {
				textureList.Add (new Texture2D (1, 1));
			}

			
			//Create a new CombineInstance struct so we can begin to fill it in.
			CombineInstance combine = new CombineInstance ();
			
			//Copy reference of our skinned mesh into combine mesh.
			combine.mesh = smr.sharedMesh;
			// Stores each mesh's vertex count so UV remapping can tell where one mesh's vertices
			// end.
			submeshoffset [i] = combine.mesh.vertexCount;
			//Create matrix for skinned mesh.
			combine.transform = smr.transform.localToWorldMatrix;
			
			//Add this CombineInstance to our CombineInstance list for mesh merging later.
			combineList.Add (combine);

			// Destroy is deferred to the end of the frame, so the shared mesh can still be read
			// after this.
			Destroy(smr.gameObject);
		}
		
		//Create empty Matrix4x4 list for our bind-poses
		List<Matrix4x4> bindPoseList = new List<Matrix4x4> ();
		
		//Iterate for each bone we have in our combined array
		for (int i = 0; i < boneList.Count; i++) {
			// Bind pose maps mesh space to each bone's local space at the moment of combining.
			bindPoseList.Add (boneList [i].worldToLocalMatrix * transform.worldToLocalMatrix);
		}
		//Create combined skinned mesh and AddComponent version of the SkinnedMeshRenderer into that object.
		SkinnedMeshRenderer r = gameObject.AddComponent<SkinnedMeshRenderer>();
		
		r.sharedMesh = new Mesh ();
		// Merged into one submesh with transforms applied, so the single packed material covers
		// everything.
		r.sharedMesh.CombineMeshes (combineList.ToArray (), true, true);
		
		// PackTextures grows the atlas as needed up to its default maximum size; 128 is only a
		// starting size.
		Texture2D combinedTexture = new Texture2D(128,128);
		Rect[] uvRect = combinedTexture.PackTextures (textureList.ToArray (), 0);
		
		//Update UV coordinates so they no longer use a 0-1 space relative to every texture used in that skinned mesh, but rather that 0-1 space now apply to our newly packed texture.
		Vector2[] uvs = r.sharedMesh.uv;
		Vector2[] newUvs = new Vector2[uvs.Length];
		
		int textureIndex = 0;
		int textureOffset = 0;

		// Each UV is lerped into its texture's atlas rect; the index moves on after each mesh's last
		// vertex.
		for (int i=0; i<newUvs.Length; i++) {
			newUvs[i].x = Mathf.Lerp(uvRect[textureIndex].xMin, uvRect[textureIndex].xMax, uvs[i].x);
			newUvs[i].y = Mathf.Lerp(uvRect[textureIndex].yMin, uvRect[textureIndex].yMax, uvs[i].y);

			if (i + 1 >= (submeshoffset[textureIndex] + textureOffset))
			{
				textureOffset += submeshoffset[textureIndex];
				textureIndex++;
			}
		}
		Material material =new Material(Shader.Find("Diffuse"));
		material.mainTexture = combinedTexture;
		r.sharedMesh.uv = newUvs;
		r.sharedMaterial = material;
		
		// Revisit combined mesh and define bones, bone-weights, bind-poses and recalculate bounds.
		
		r.bones = boneList.ToArray ();
		// Weights are assigned after CombineMeshes, in the same mesh order as the combined
		// vertices.
		r.sharedMesh.boneWeights = weightsList.ToArray ();
		r.sharedMesh.bindposes = bindPoseList.ToArray ();
		r.sharedMesh.RecalculateBounds ();

	}
}
