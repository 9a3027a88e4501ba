using UnityEngine;

/// <summary>
/// Music follows this object's active state: enabling starts the main screen track and disabling
/// stops whatever the music source plays.
/// </summary>
public class HomeScreenMusic : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnEnable()
    {
        GlobalManager.instance.soundManager.PlayMusic(GlobalManager.instance.soundManager.mainScreenMusic);
    }

    private void OnDisable()
    {
        // This stops the shared music source even if another track has replaced the main screen
        // music.
        GlobalManager.instance.soundManager.StopMusic();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
