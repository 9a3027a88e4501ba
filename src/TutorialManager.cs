/*
 * Tracks whether the first-time tutorial is active and reports each tutorial step to the server.
 * SendTutorialUpdate clears the tutorial flag when the step matches the static last module and
 * step, then sends a TutorialUpdate with the step names, enum orders and version.
 */
using UnityEngine;

using MMServ = Com.Dorvoro.Mango.Pvp.Messages;

public class TutorialManager : Singleton<TutorialManager>
{
    private bool isTutorial = false;

    public bool ftueEnabled = true;

    public static int tutorialVersion = 1;
    public static TutorialModule lastModule = TutorialModule.FISHERY;
    public static TutorialStep lastStep = TutorialStep.FINISH_TUTORIAL;

    public bool IsTutorial
    {
        get
        {
            // Reports true only when the flag is set and ftueEnabled is true; the setter stores
            // only the raw flag.
            return isTutorial && ftueEnabled;
        }
        set
        {
            isTutorial = value;
        }
    }

    public void SendTutorialUpdate(TutorialModule module, TutorialStep step)
    {
        var isLast = (module == lastModule && step == lastStep);

        // Any step other than the last sets the flag back to true.
        IsTutorial = !isLast;

        MMServ.TutorialUpdate msg = new MMServ.TutorialUpdate();

        msg.ModuleName = module.ToString();
        msg.StepName = step.ToString();
        msg.Version = tutorialVersion;
        // The orders are the enums' numeric values.
        msg.ModuleOrder = (int)module;
        msg.StepOrder = (int)step;

        msg.IsLastStep = isLast;
        
        Singleton<ConnectionHandler>.Get.SendNotification(msg, true);

    }

}
