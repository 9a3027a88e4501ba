using UnityEngine;

public class RoundNumber : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnMiniRoundIn()
    {
        
    }

    /// <summary>
    /// The round-start sound plays when the mini-round banner leaves, not when it enters.
    /// </summary>
    public void OnMiniRoundOut()
    {
        GlobalManager.instance.soundManager.PlaySingle(GlobalManager.instance.soundManager.miniRoundStart);
    }
}
