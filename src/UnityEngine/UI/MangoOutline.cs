/*
 * An outline effect built on MangoShadow: it makes eight offset copies of the mesh, spaced evenly
 * on a circle whose radius is `thickness` and tinted with effectColor, then rebuilds the mesh from
 * the enlarged vertex stream.
 */
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class MangoOutline : MangoShadow
    {
        List<UIVertex> verts = new List<UIVertex>();
        public float thickness = 3f;
        int outlineCount = 8;

        [Range(-20, 0)]
        public float yOffset;

        public override void ModifyMesh(VertexHelper vh)
        {
            // Leaves the mesh untouched when the component is inactive.
            if (!IsActive())
                return;

            verts.Clear();
            vh.GetUIVertexStream(verts);


            // outline
            int start = verts.Count * (outlineCount + 1);
            int end = 0;
            int next = verts.Count;
            float theta = 0f;
            for (int i = 0; i < outlineCount; i++)
            {
                // Steps of 45 degrees; for example, i = 2 gives 90 degrees and the offset (0,
                // thickness).
                theta = (i * Mathf.PI * 2f) / outlineCount;
                float x = thickness * Mathf.Cos(theta);
                float y = thickness * Mathf.Sin(theta);
                float yOffsetCurrent = 0f;

                // Copies 0 and 4 through 7 get yOffset; copies 1 to 3 get none.
                if (i == 0 || (i >= 4 && i <= 7))
                    yOffsetCurrent = yOffset;

                ApplyShadowZeroAlloc(verts, effectColor, end, verts.Count, x, y, yOffsetCurrent);

                // After each pass, end takes the old count and next the new one, so each pass
                // covers the range from the previous block's end up to the current count; if every
                // pass appends N vertices, the ranges are [0,N), [N,2N), and so on.
                end = next;
                next = verts.Count;
            }

            vh.Clear();
            vh.AddUIVertexTriangleStream(verts);
        }
    }
}
