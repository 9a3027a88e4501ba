/*
 * Clears the camera's target before each render, clearing depth and colour only when flagged, to
 * color.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Playables;

public class RenderTargetClearer : MonoBehaviour {

	public bool clearColor;
	public bool clearDepth;
	public Color color = Color.black;


	public void OnPreRender()
	{
		GL.Clear(clearDepth, clearColor, color);
	}
	
}
