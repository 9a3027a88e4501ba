/*
 * Keeps two groups of layout spacers at fixed widths, in edit mode as well as in play, by resizing
 * every listed RectTransform each frame and then forcing this object's layout to rebuild so the
 * new widths apply at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
class CompareGearBarSpaceSetter : MonoBehaviour {

	public float smallSpaceValue;
	public float biggerSpaceValue;

	public List<RectTransform> smallSpaces = new List<RectTransform>();
	public List<RectTransform> biggerSpaces = new List<RectTransform>();
	
	void Update() {
		foreach (RectTransform SmallSpace in smallSpaces) {
			if(SmallSpace){
				// Only the width is set; the height is read back from the current rect, so it
				// stays as it is.
				SmallSpace.sizeDelta = new Vector2(smallSpaceValue, SmallSpace.rect.height);
			}
		}
		
		foreach (RectTransform BiggerSpace in biggerSpaces){
			if (BiggerSpace)
            {
			    BiggerSpace.sizeDelta = new Vector2(biggerSpaceValue, BiggerSpace.rect.height);
			}
		}
        
        LayoutRebuilder.ForceRebuildLayoutImmediate(GetComponent<RectTransform>());
    }
}
