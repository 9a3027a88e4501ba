/*
 * Drives the login screen's progress bar and hands off to the main screen or the tutorial match.
 * Each frame it reads whether the room state is ready and whether the tutorial is active. Before
 * the room is ready, the bar creeps up with time; after that, the bar either fills quickly or
 * tracks the tutorial scene load. Once the bar is full, UpdateClickToRewind shows the rewind
 * prompt. On a tap, or when tap-to-skip is disabled, it hides this object and pushes the next
 * windows.
 */
using Common.Managers;
using Game;
using Gameplay;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class LoginConnector : MonoBehaviour
{
    public Slider progressbar;
    public GameObject rewind;
    private float startTime;
    /// <summary>
    /// The bar value and time of the last creep step; the fill after the room is ready continues
    /// from them.
    /// </summary>
    private float loginLoadLastValue;
    private float loginLoadLastTime;
    private bool startedTutorialSceneLoad;
    private LoadGameInstruction loadGame;
    private bool debugProgress = false;
    /// <summary>
    /// A cached Scenery found during the tutorial; the tutorial's rewind prompt waits until one
    /// exists.
    /// </summary>
    private Scenery foundScenery;

    // Use this for initialization
    void Start()
    {
        startTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        var room = Singleton<RoomState>.Get.readyToInit;
        var tutorial = Singleton<TutorialManager>.Get.IsTutorial;

        if (!room)
        {
            // Creeps at 0.1 per second from Start and stops adding once the bar reaches 0.4, which
            // happens about 4 s in.
            if (progressbar.value < 0.4f)
            {
                float value = (Time.time - startTime) / 10;
                progressbar.value = value;
                loginLoadLastValue = value;
                loginLoadLastTime = Time.time;
            }
        }
        else
        {
            if (!tutorial)
            {
                if (progressbar.value < 1)
                {
                    // Fills at 2 per second from where the creep stopped, so from 0.4 the bar is
                    // full after 0.3 s.
                    float value = loginLoadLastValue + (Time.time - loginLoadLastTime) * 2;
                    progressbar.value = value;
                }
                else
                {
                    UpdateClickToRewind();
                }

                // Separate from the bar: more than 10 s after Start, the main screen is pushed
                // without waiting for a tap.
                if (Time.time - startTime > 10)
                {
                    IronSourceManager.get.OnConsentSpecified(true);
                    
                    Singleton<WindowManager>.Get.Push<MainScreenWindow>();
                    BottomBarView.instance.Start();
                }
            }
            else
            {
                // Time to load the scene
                if (!startedTutorialSceneLoad)
                {
                    startedTutorialSceneLoad = true;
                    // Room model 1 is loaded for the tutorial, and the loader is stepped by hand
                    // through Update each frame.
                    loadGame = GameplayContext.Get.LoadGame(GameplayInput.FromModelAndResponse(Singleton<Model>.Get.GetRoomModel(1), null));
                    loadGame.Update();
                }
                else
                {
                    if (progressbar.value < 1)
                    {
                        loadGame.Update();
                        // The load's progress is shown on top of the 0.4 reached before the room
                        // was ready.
                        progressbar.value = loadGame.progress + 0.4f;
                    }
                    else
                    {
                        if (!debugProgress)
                        {
                            debugProgress = true;
                        }

                        UpdateClickToRewind(true);
                    }
                }
            }
        }
    }

    private void UpdateClickToRewind(bool isTutorial = false)
    {
        // In the tutorial, calls only search for a Scenery until one is found; later calls go on
        // to the prompt.
        if (foundScenery == null && isTutorial)
        {
            foundScenery = Object.FindObjectOfType<Scenery>();
        }
        else
        {
            progressbar.transform.parent.gameObject.SetActive(false);
            rewind.SetActive(true);
            if (Input.GetMouseButtonDown(0) || !Singleton<Model>.Get.tapToSkipEnabled)
            {
                gameObject.SetActive(false);
                Canvas.ForceUpdateCanvases();

                IronSourceManager.get.OnConsentSpecified(true);
                
                Singleton<WindowManager>.Get.Push<MainScreenWindow>();
                if (isTutorial)
                {
                    Singleton<WindowManager>.Get.Push<MatchmakingWindow>().Start();
                }
                else
                {
                    BottomBarView.instance.Start();
                }
            }
        }
    }
}
