using System.Collections.Generic;

namespace Common.Utils
{
    /// <summary>
    /// Endless enumerators over a list; they read the list as they go and end only when it is empty.
    /// </summary>
    public static class Enumerators
    {
        public static IEnumerator<T> Loop<T>(IList<T> list)
        {
            while (list.Count > 0)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    yield return list[i];
                }
            }
        }

        /// <summary>
        /// Random items, never the same index twice in a row while the list holds two or more.
        /// </summary>
        public static IEnumerator<T> RandomButNotPrevious<T>(IList<T> list)
        {
            int previous = -1;
            while (list.Count > 0)
            {
                int next;
                if (previous < 0 || list.Count == 1)
                {
                    next = UnityEngine.Random.Range(0, list.Count);
                }
                else
                {
                    next = UnityEngine.Random.Range(0, list.Count - 1);
                    if (next >= previous)
                    {
                        next++;
                    }
                }
                previous = next;
                yield return list[next];
            }
        }
    }
}
