/*
 * Once Init has run, scales the rooms of a snapping scroll every frame by feeding each child's
 * Animator a Blend value based on its distance from the current scroll position.
 */
using UnityEngine;

public class RoomScalingAnimation : MonoBehaviour
{
    public SnappingScroll snappingScroll;
    bool isInit;

    public void Init()
    {
        isInit = true;
    }

    void Update()
    {
        if (!isInit)
        {
            return;
        }

        float currentPosition = snappingScroll.scroll.content.rect.width * snappingScroll.scroll.horizontalNormalizedPosition;
        for (int i = 0; i < snappingScroll.scroll.content.childCount; i++)
        {
            float distance = Mathf.Abs(currentPosition - snappingScroll.points[i] * snappingScroll.scroll.content.rect.width);
            // Blend is the distance measured in scroll steps. For example, with content width 2000
            // and stepSize 0.25 one step is 500 px, so a child 250 px away gets 0.5 and a centred
            // child gets 0.
            snappingScroll.scroll.content.GetChild(i).GetComponent<Animator>().SetFloat("Blend", distance / (snappingScroll.stepSize * snappingScroll.scroll.content.rect.width));
        }
    }
}
