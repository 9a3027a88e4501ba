// Stand-in for DOTween (see README): the hidden runner that advances every live tween once a frame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
	public class DOTweenComponent : MonoBehaviour
	{
		static DOTweenComponent instance;
		static readonly List<Tweener> tweens = new List<Tweener>();

		internal static void Add(Tweener tween)
		{
			if (instance == null)
			{
				GameObject go = new GameObject("[DOTween]");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<DOTweenComponent>();
			}
			tweens.Add(tween);
		}

		void Update()
		{
			foreach (Tweener tween in tweens.ToArray())
			{
				if (!tween.Update(Time.deltaTime))
					tweens.Remove(tween);
			}
		}
	}
}
