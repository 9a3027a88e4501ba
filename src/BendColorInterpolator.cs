/*
 * Sets the sibling BendImage's color by blending from startColor to endColor with the given
 * factor, and finds the image on first use.
 */
using UnityEngine;

[RequireComponent(typeof(BendImage))]
public class BendColorInterpolator : MonoBehaviour {
	public Color startColor, endColor;

	BendImage image;

	void Start () {
		if (image != null) {
			image = GetComponent<BendImage>();
		}
	}

    public float LerpFactor {
        set {
            if (image == null) {
			    image = GetComponent<BendImage>();
		    }
            image.color = Color.Lerp(startColor, endColor, value);
        }
    }
}
