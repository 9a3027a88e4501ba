/*
 * Pairs a category's title text with the object that holds its entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class GearCategory : MonoBehaviour
{
	public Text title;
	public GameObject content;
}
