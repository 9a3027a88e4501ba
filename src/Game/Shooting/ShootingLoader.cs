/*
 * Supplies the shooting mode's loading and window steps. LoadGameplay starts loading the input's
 * scene bundle, and the two window methods push the game or tutorial window onto WindowManager and
 * start it with the same input.
 */
namespace Game.Shooting
{
    public class ShootingLoader : AbstractGameplayLoader
    {
        public ShootingLoader()
        {
        }

        public override LoadGameInstruction LoadGameplay(GameplayInput input)
        {
            return new LoadShootingScene(input.sceneBundle);
        }

        public override void OpenGameplayWindow(GameplayInput input)
        {
            var window = WindowManager.Get.Push<ShootingGameWindow>();
            window.Start(input);
        }

        public override void OpenTutorialWindow(GameplayInput input)
        {
            var window = WindowManager.Get.Push<ShootingTutorialWindow>();
            window.Start(input);
        }
    }
}
