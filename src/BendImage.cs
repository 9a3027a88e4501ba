/*
 * Draws a UI graphic as a vertical strip of quads across its rect. The strip is textured with the
 * sprite's outer UV rectangle, or with the white texture when no sprite is set.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode()]
public class BendImage : Graphic {
	public Sprite sprite;

	public override Texture mainTexture {
		get {
			return sprite == null ? s_WhiteTexture : sprite.texture;
		}
	}
	
	protected override void OnPopulateMesh(Mesh m) {
		// Corners start in 0..1 space and are shifted by the pivot, then scaled by the rect size;
		// e.g. pivot 0.5 and width 100 give x from -50 to 50.
		Vector2 start = new Vector2(0, 0);
		Vector2 end = new Vector2(1, 1);

		start.x -= rectTransform.pivot.x;
		start.y -= rectTransform.pivot.y;
		
		end.x -= rectTransform.pivot.x;
		end.y -= rectTransform.pivot.y;

		start.x *= rectTransform.rect.width;
		start.y *= rectTransform.rect.height;

		end.x *= rectTransform.rect.width;
		end.y *= rectTransform.rect.height;

		Vector4 uv = (sprite == null) ? Vector4.zero : UnityEngine.Sprites.DataUtility.GetOuterUV(sprite);

		int count = 40;

		using (VertexHelper vh = new VertexHelper()) {
			Vector3 position1 = new Vector3(start.x, end.y);
			Vector3 position2 = new Vector3(end.x, end.y);
			Vector3 position3 = new Vector3(start.x, start.y);
			Vector3 position4 = new Vector3(end.x, start.y);

			Vector2 uv1 = new Vector2(uv.x, uv.w);
			Vector2 uv2 = new Vector2(uv.z, uv.w);
			Vector2 uv3 = new Vector2(uv.x, uv.y);
			Vector2 uv4 = new Vector2(uv.z, uv.y);

			// Adds 20 rows of two vertices from top (t=0) to bottom (t=1), with t stepping by
			// 1/19.
			for (int i = 0; i < count / 2; ++i) {
				float t = (float)i / (count / 2 - 1); 
				vh.AddVert(Vector3.Lerp(position1, position3, t), color, Vector2.Lerp(uv1, uv3, t));
				vh.AddVert(Vector3.Lerp(position2, position4, t), color, Vector2.Lerp(uv2, uv4, t));
			}
			
			// Two triangles join each pair of neighbouring rows, which gives 19 quads.
			for (int i = 0; i < count / 2 - 1; ++i) {
				vh.AddTriangle(i * 2 + 0, i * 2 + 1, i * 2 + 2);
				vh.AddTriangle(i * 2 + 1, i * 2 + 3, i * 2 + 2);
			}

			vh.FillMesh(m);
		}
	}
}
