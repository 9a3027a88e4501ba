/*
 * A UI mesh effect that recolours every vertex by its index modulo four, so each group of four
 * vertices gets green, yellow, red and black in that order, replacing the original colours.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;


    public class MangoGradient : BaseMeshEffect {

    Color32 black = new Color32(0, 0, 0, 255);
    Color32 green = new Color32(0, 255, 0, 255);
    Color32 red = new Color32(255, 0, 0, 255);
    /// <summary>
    /// Full red plus full green gives yellow.
    /// </summary>
    Color32 redGreen = new Color32(255, 255, 0, 255);
    List<UIVertex> verts = new List<UIVertex>();
    

	public override void ModifyMesh(VertexHelper vh) {
        UIVertex v = new UIVertex();
        float min = float.MaxValue;
        float max = float.MinValue;
        for (int i = 0; i < vh.currentVertCount; i++)
        {
            vh.PopulateUIVertex(ref v, i);
            if (v.position.y < min)
            {
                min = v.position.y;
            }
            if (v.position.y > max)
            {
                max = v.position.y;
            }
        }

        float dist = max - min;

        for (int i = 0; i < vh.currentVertCount; i++)
        {
            vh.PopulateUIVertex(ref v, i);

            // Example: vertex 5 gives 5 % 4 = 1, which makes it yellow like vertex 1, so every
            // quad repeats the same four corner colours.
            if (i % 4 == 0)
            {
                v.color = green;
            } else if (i % 4 == 1)
            {
                v.color = redGreen;
            }
            else if (i % 4 == 2)
            {
                v.color = red;
            }
            else if (i % 4 == 3)
            {
                v.color = black;
            }

            // The colour is written back unblended, so any vertex colour set on the Graphic is
            // lost.
            vh.SetUIVertex(v, i);
        }

    }
}
