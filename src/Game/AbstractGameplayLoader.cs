using UnityEngine;

namespace Game {
	/// <summary>
	/// Entry points of one game mode, found by GameplayContext among its children.
	/// </summary>
	public abstract class AbstractGameplayLoader : MonoBehaviour {

		public abstract LoadGameInstruction LoadGameplay(GameplayInput input);

		public abstract void OpenGameplayWindow(GameplayInput input);

		public abstract void OpenTutorialWindow(GameplayInput input);
	}
}
