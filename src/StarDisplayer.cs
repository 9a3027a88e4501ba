/*
 * Shows a rating as half-stars, two count units per star, so each star fills fully, half or not at
 * all. The three Set methods fill one of three image rows at once, while AnimateStars fills the
 * main row one star at a time and calls back when done. Stars that fill fully fire a Shake
 * animation, and ResetStars empties the row and fires Reset.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StarDisplayer : MonoBehaviour
{
    public Image[] stars;
    public Image[] upgradeStars;
    public Image[] maxUpgradeStars;
    public GameObject[] starsObjects;

    public Action onStarsFilled;

    private float fillingTime = 0.4f;

    public IEnumerator AnimateStarsCoroutine(int count)
    {
        // E.g. count 5 gives fullStars 2: stars 0 and 1 fill to 1, star 2 to 0.5 and the rest stay
        // at 0.
        int fullStars = count / 2;
        for (int i = 0; i < stars.Length; i++)
        {
            float fill = i < fullStars ? 1f : (i == fullStars && count % 2 == 1 ? 0.5f : 0f);
            if (fill != 0)
            {
                // Each star animates in its own coroutine while this loop waits fillingTime before
                // starting the next; the first empty star ends the sequence early and fires the
                // callback.
                StartCoroutine(FillStar(fillingTime, fill, i));
                yield return new WaitForSeconds(fillingTime);
            }
            else
            {
                // onStarsFilled must be non-null here; AnimateStars sets it before starting.
                onStarsFilled();
                yield break;
            }
        }

        onStarsFilled();
    }

    public void AnimateStars(int count, Action onStarsFilled)
    {
        this.onStarsFilled = onStarsFilled;
        StartCoroutine(AnimateStarsCoroutine(count));
    }

    public void SetStars(int count)
    {
        int fullStars = count / 2;
        for (int i = 0; i < stars.Length; i++)
        {
            float fill = i < fullStars ? 1f : (i == fullStars && count % 2 == 1 ? 0.5f : 0f);
            stars[i].fillAmount = fill;
        }
    }

    public void SetStarsUpgrade(int count)
    {
        int fullStars = count / 2;
        for (int i = 0; i < stars.Length; i++)
        {
            float fill = i < fullStars ? 1f : (i == fullStars && count % 2 == 1 ? 0.5f : 0f);
            upgradeStars[i].fillAmount = fill;
        }
    }

    public void SetStarsMaxUpgrade(int count)
    {
        int fullStars = count / 2;
        for (int i = 0; i < stars.Length; i++)
        {
            float fill = i < fullStars ? 1f : (i == fullStars && count % 2 == 1 ? 0.5f : 0f);
            maxUpgradeStars[i].fillAmount = fill;
        }
    }

    private IEnumerator FillStar(float time, float fillAmount, int starId)
    {
        float animationTime = 0;
        // Fill rises at one unit per time seconds, so a half star reaches 0.5 after half of
        // fillingTime.
        while (animationTime / time < fillAmount)
        {
            stars[starId].fillAmount = animationTime / time;
            animationTime += Time.deltaTime;
            yield return null;
        }

        stars[starId].fillAmount = fillAmount;
        if (fillAmount == 1f)
        {
            starsObjects[starId].GetComponent<Animator>().SetTrigger("Shake");
        }
    }

    public void ResetStars()
    {
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].fillAmount = 0f;
            starsObjects[i].GetComponent<Animator>().SetTrigger("Reset");
        }
    }
}
