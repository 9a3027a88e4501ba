/*
 * Holds an Animator reference, and its Start and Update bodies are empty.
 */
using UnityEngine;

public class RoomSelectionTransitionAnimation : MonoBehaviour
{
    public Animator animator;

	void Start () 
    {
		
	}
	
	void Update () 
    {
		
	}
}
