using System.Collections.Generic;

namespace UnityEngine.UI
{
    /// <summary>
    /// A shadow copy of the graphic's vertices, moved by effectDistance and tinted effectColor.
    /// </summary>
    public class MangoShadow : BaseMeshEffect
    {
        List<UIVertex> shadowVerts = new List<UIVertex>();

        public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
        public Vector2 effectDistance = new Vector2(1f, -1f);

        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive())
                return;

            shadowVerts.Clear();
            vh.GetUIVertexStream(shadowVerts);
            ApplyShadowZeroAlloc(shadowVerts, effectColor, 0, shadowVerts.Count, effectDistance.x, effectDistance.y, 0f);
            vh.Clear();
            vh.AddUIVertexTriangleStream(shadowVerts);
        }

        /// <summary>
        /// Appends a copy of the vertices from start to end and turns the ones in place into the
        /// shadow, moved by (x, y + yOffset), so the shadow is drawn under the copy.
        /// </summary>
        protected void ApplyShadowZeroAlloc(List<UIVertex> verts, Color32 color, int start, int end, float x, float y, float yOffset)
        {
            for (int i = start; i < end; i++)
            {
                UIVertex vt = verts[i];
                verts.Add(vt);

                Vector3 position = vt.position;
                position.x += x;
                position.y += y + yOffset;
                vt.position = position;
                vt.color = color;
                verts[i] = vt;
            }
        }
    }
}
