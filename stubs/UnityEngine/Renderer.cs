// Part of the stand-in for the Unity engine (see README): it lets the game scripts run; it renders and simulates nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		Material instance;

		public Material material
		{
			get
			{
				if (instance == null || instance != sharedMaterial)
					sharedMaterial = instance = sharedMaterial != null ? new Material(sharedMaterial) : new Material((Shader)null);
				return instance;
			}
			set { sharedMaterial = instance = value; }
		}

		public Material[] materials { get { return new[] { material }; } }
		public Bounds bounds { get { return new Bounds { center = transform.position }; } }
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
		/// <summary>
		/// Leaves the mesh empty here, while Unity fills it with the renderer's current skinned
		/// pose.
		/// </summary>
		public void BakeMesh(Mesh mesh)
		{
			mesh.vertices = new Vector3[0];
			mesh.triangles = new int[0];
		}
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public sealed class LineRenderer : Renderer
	{
		public bool useWorldSpace = true;
		public Gradient colorGradient = new Gradient();
		readonly List<Vector3> positions = new List<Vector3>();

		public void SetVertexCount(int count)
		{
			while (positions.Count > count)
				positions.RemoveAt(positions.Count - 1);
			while (positions.Count < count)
				positions.Add(Vector3.zero);
		}

		public void SetPosition(int index, Vector3 position)
		{
			positions[index] = position;
		}
	}

	public sealed class Mesh : Object
	{
		internal Vector3[] vertices = new Vector3[0];
		internal int[] triangles = new int[0];
	}

	public struct Bounds
	{
		public Vector3 center;
	}

	public class Gradient
	{
	}
}
