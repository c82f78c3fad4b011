/*
 * Builds cached meshes for a totalWidth by totalHeight grid in which every cell is one triangle
 * whose three vertices share a single position. GetMeshes splits the cells across meshes of at
 * most 21666 triangles and rebuilds only when the grid size changes or a cached mesh is gone;
 * Cleanup destroys the cache. The static fields are shared by every caller.
 */
using UnityEngine;

public class Triangles:MonoBehaviour{
	
	public static Mesh[] meshes;
	public static int currentTris;
	public static int currentWidth;
	
	public static bool HasMeshes(){
		if(meshes == null) return false;

		for(int i = 0; i < meshes.Length; i++){
			if(null == meshes[i]) return false;
		}

		return true;
	}
	public static void Cleanup(){
		
		 
		if(meshes == null) return;
		
		for(int i = 0; i < meshes.Length; i++){
			if(null != meshes[i]){
				// Meshes are DontSave, so they are freed explicitly here.
				DestroyImmediate(meshes[i]);
				meshes[i] = null;
			}
		}

		meshes = null;
	}
	
	public static Mesh[] GetMeshes(int totalWidth,int totalHeight)
	{

		// Cached meshes are reused only when all still exist and the width and cell count match.
		if( HasMeshes() && currentTris == totalWidth * totalHeight && currentWidth == totalWidth) return meshes;


		// 21666 triangles give 64998 vertices, below the 65535 limit of 16-bit indices.
		int maxSubdiv = 21666;
		int arraySize = totalWidth * totalHeight;
		currentTris = arraySize;
		currentWidth = totalWidth;
	
		// Example: a 200 by 200 grid has 40000 cells, giving 2 meshes of 21666 and 18334
		// triangles.
		int numMeshes = Mathf.CeilToInt(1f * arraySize / (1f * maxSubdiv));
		
		// Old meshes are destroyed before the array is replaced.
		Cleanup();
		meshes = new Mesh[numMeshes];


		for(int i = 0,j=0; i < arraySize; i += maxSubdiv,j++){
			
			int subSize = Mathf.FloorToInt( Mathf.Clamp(arraySize - i,0,maxSubdiv) );
			meshes[j] = GetMesh(subSize,i, totalWidth,totalHeight);
		}
		
		return meshes;
		
	}
	
	public static Mesh GetMesh(int triCount,int triOffset, int totalWidth,int totalHeight)
	{	
		Mesh m = new Mesh();
		m.hideFlags = HideFlags.DontSave;
		
		var vertices = new Vector3[triCount * 3];
		var uvs = new Vector2[triCount * 3];
		var uvs2 = new Vector2[triCount * 3];
		var tris = new int[triCount * 3];
		
		float padding = 0.0075f;

		for(int i = 0; i < triCount; i++)
		{
			int vertIndex = i * 3;
			
			int currIndex = triOffset + i;
			
			// Example: width 4, height 2, cell 5 gives x 0.25 and y 0.5, placing the vertices at
			// (-0.5, 0, 1).
			float xIndex = Mathf.Floor(currIndex % totalWidth ) / totalWidth ;
			float yIndex = Mathf.Floor(currIndex / totalWidth ) / totalHeight ;
			
			var vPos = new Vector3(xIndex * 2 - 1,yIndex* 2 - 1,1);
			
			vertices[vertIndex + 0] = vPos;
			vertices[vertIndex + 1] = vPos;
			vertices[vertIndex + 2] = vPos;
			
			// Distinct corner UVs let a shader tell the three collapsed vertices apart.
			uvs[vertIndex + 0] = new Vector2(0,0);
			uvs[vertIndex + 1] = new Vector2(1,0);
			uvs[vertIndex + 2] = new Vector2(0,1);
			
			// uv2 carries the cell's normalized grid coordinate to all three vertices.
			uvs2[vertIndex + 0] = new Vector2(xIndex,yIndex);
			uvs2[vertIndex + 1] = new Vector2(xIndex,yIndex);
			uvs2[vertIndex + 2] = new Vector2(xIndex,yIndex);
			
			tris[vertIndex + 0] = vertIndex + 0;
			tris[vertIndex + 1] = vertIndex + 1;
			tris[vertIndex + 2] = vertIndex + 2;
		}
		
		m.vertices = vertices;
		m.triangles = tris;
		m.uv = uvs;
		m.uv2 = uvs2;
		
		return m;
	}
}
