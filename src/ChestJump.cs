/*
 * Plays the chest-click sound whenever something invokes OnJump.
 */
using UnityEngine;

public class ChestJump : MonoBehaviour
{
    
    public void OnJump()
    {
        GlobalManager.instance.soundManager.PlaySingle(GlobalManager.instance.soundManager.chestClick);
    }
}
