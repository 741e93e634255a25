/*
 * Paints every vertex of the mesh one colour, col at Start or any colour through SetColor.
 * MeshFilter.mesh gives this object its own mesh instance, so the shared mesh is untouched.
 */
using UnityEngine;

public class VertexColorMgr : MonoBehaviour
{
	public Color col;
	// Use this for initialization
	void Start () {
		SetColor(col);
	}
	
	public void SetColor(Color _col)
	{
		Mesh mesh = GetComponent<MeshFilter>().mesh;
        Vector3[] vertices = mesh.vertices;
		
		Color[] colors = new Color[vertices.Length];
		
		for (int i = 0 ; i < vertices.Length ; i++)
		{
			colors[i] = _col;
		}
		
		mesh.colors = colors;
	}
}
