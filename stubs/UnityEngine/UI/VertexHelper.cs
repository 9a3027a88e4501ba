// Part of the stand-in for the Unity engine (see README): it lets the game scripts run; it renders and simulates nothing.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
	}

	public class VertexHelper : IDisposable
	{
		readonly List<UIVertex> verts = new List<UIVertex>();
		readonly List<int> indices = new List<int>();

		public int currentVertCount { get { return verts.Count; } }

		public void Clear()
		{
			verts.Clear();
			indices.Clear();
		}

		public void PopulateUIVertex(ref UIVertex vertex, int i)
		{
			vertex = verts[i];
		}

		public void SetUIVertex(UIVertex vertex, int i)
		{
			verts[i] = vertex;
		}

		/// <summary>
		/// The uv0 argument is ignored here, while Unity's VertexHelper keeps it with the vertex.
		/// </summary>
		public void AddVert(Vector3 position, Color32 color, Vector2 uv0)
		{
			verts.Add(new UIVertex { position = position, color = color });
		}

		public void AddTriangle(int idx0, int idx1, int idx2)
		{
			indices.Add(idx0);
			indices.Add(idx1);
			indices.Add(idx2);
		}

		public void AddUIVertexTriangleStream(List<UIVertex> stream)
		{
			int start = verts.Count;
			verts.AddRange(stream);
			for (int i = 0; i < stream.Count; i++)
				indices.Add(start + i);
		}

		public void GetUIVertexStream(List<UIVertex> stream)
		{
			stream.Clear();
			foreach (int i in indices)
				stream.Add(verts[i]);
		}

		/// <summary>
		/// Only positions and triangles reach the mesh here, while Unity also writes colors and
		/// UVs.
		/// </summary>
		public void FillMesh(Mesh mesh)
		{
			mesh.vertices = verts.ConvertAll(v => v.position).ToArray();
			mesh.triangles = indices.ToArray();
		}

		public void Dispose()
		{
			Clear();
		}
	}

	public abstract class BaseMeshEffect : UIBehaviour
	{
		public abstract void ModifyMesh(VertexHelper vh);
	}
}
