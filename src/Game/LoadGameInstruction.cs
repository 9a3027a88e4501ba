/*
 * A load step that is polled: keepWaiting stays true until Update drives progress up to 1.
 */
using UnityEngine;

namespace Game {
	public abstract class LoadGameInstruction {

		public float progress;

		public bool keepWaiting {
			get { return progress < 1; }
		}

		public abstract void Update();


	}
}
