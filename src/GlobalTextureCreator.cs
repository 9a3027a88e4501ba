/*
 * Keeps a camera rendering into a RenderTexture the size of a main camera's pixel area, and
 * publishes it as a global shader texture named textureName. Init reuses a texture already
 * published under that name, or else creates one. Update recreates the texture when the main
 * camera's size changes, and disables this camera when there is no main camera. Init needs Start
 * to have run first.
 */
using UnityEngine;

public class GlobalTextureCreator : MonoBehaviour {

	private Camera _camera;

	public int _downResFactor;
	
	public string textureName;
	public int depth;
	public RenderTextureFormat format;

	public Camera _mainCamera;

	private int pixelWidth,pixelHeight;



	void Start () {
		 _camera = GetComponent<Camera>();
		
	}
	
	// Update is called once per frame
	void Update () {

		if (_mainCamera != null)
		{
			// pixelWidth starts at 0, so a main camera set in the inspector gets a texture on the
			// first Update.
			if (pixelWidth != _mainCamera.pixelWidth || pixelHeight != _mainCamera.pixelHeight)
			{
				pixelWidth = _mainCamera.pixelWidth;
				pixelHeight = _mainCamera.pixelHeight;

				GenerateTex();
			}
		}
		
		_camera.enabled = _mainCamera != null;
	}

	public void Init(Camera camera)
	{
		_mainCamera = camera;

		pixelWidth = _mainCamera.pixelWidth;
		pixelHeight = _mainCamera.pixelHeight;
		
		_camera.enabled = true;

		var tex = Shader.GetGlobalTexture(textureName);

		if (tex == null)
		{
			GenerateTex();
		}
		else
		{
			_camera.targetTexture = tex as RenderTexture;
		}
	}

	void GenerateTex()
	{
		// If the chosen format is unsupported, the default render texture format is used instead.
		_camera.targetTexture = new RenderTexture(pixelWidth, pixelHeight, depth, SystemInfo.SupportsRenderTextureFormat(format) ? format : RenderTextureFormat.Default);
		_camera.targetTexture.filterMode = FilterMode.Bilinear;

		Shader.SetGlobalTexture(textureName, _camera.targetTexture);
	}
	
}
