/*
 * Starts an additive scene load as soon as it is constructed, and copies the operation's progress
 * into the inherited progress field on each Update.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Game.Shooting
{
    public class LoadShootingScene : LoadGameInstruction
    {
        private AsyncOperation loadingScene;

        public LoadShootingScene(string sceneName)
        {

            // In tutorial mode the requested name is ignored and the scene named tutorial is
            // loaded instead.
            if (TutorialManager.Get.IsTutorial)
            {
                sceneName = "tutorial";
            }
            loadingScene = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
        }

        public override void Update()
        {
            progress = loadingScene.progress;
        }
    }
}
