/*
 * Fills a fish result row with the model name and the weight to one decimal plus KG. It colors one
 * star yellow per earned star and the rest gray; e.g. Stars 2 of 3 gives yellow, yellow, gray.
 */
using UnityEngine;
using UnityEngine.UI;
using Com.Dorvoro.Mango.Pvp.Messages;

public class FishSummary : MonoBehaviour {
	public Text fishName;
	public Text fishWeight;
	public Image[] stars;
	public Color yellowStarColor, grayStarColor;

	public void Fill(Fish fish) { 
		fishName.text = Model.Get.GetFishModel(fish.FishId).name;
		fishWeight.text = fish.Weight.ToString("0.0") + "KG";

		for (int i = 0; i < stars.Length; i++) {
			stars[i].color = fish.Stars > i ? yellowStarColor : grayStarColor;
		}
	}
}
