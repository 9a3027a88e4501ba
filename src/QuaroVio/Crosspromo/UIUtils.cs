/*
 * Screen-placement helpers for UI rects. One gives a rect's center as a fraction of the screen
 * size. The FitOnScreen overloads anchor a rect at a fractional position and nudge that position
 * in small steps until the rect lies inside the screen or inside another rect.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuaroVio.Crosspromo
{
    internal static class UIUtils
    {
        public static UnityEngine.Vector2 GetPercentPosOnScreen(RectTransform rectTransform)
        {
            // Averages the four world corners to get the center, then divides by the screen size;
            // a center at (540, 960) on a 1080×1920 screen gives (0.5, 0.5).
            UnityEngine.Vector3[] rectangleCorners = new UnityEngine.Vector3[4];
            rectTransform.GetWorldCorners(rectangleCorners);
            UnityEngine.Vector3 rectCenter = Vector3.zero;
            if (rectangleCorners != null && rectangleCorners.Length > 0)
            {
                for (int j = 0; j < rectangleCorners.Length; j++)
                {
                    rectCenter += rectangleCorners[j];
                }

                rectCenter = rectCenter / rectangleCorners.Length;
            }

            rectCenter.x = rectCenter.x / Screen.width;
            rectCenter.y = rectCenter.y / Screen.height;
            return rectCenter;
        }

        public static void FitOnScreen(RectTransform rectTransform, UnityEngine.Vector2 percentPosOnScreen, int maxFitTries = 100, float alignToFitPercentStep = 0.01f)
        {
            float[] borders = {
                0f, 0f,
                Screen.width, Screen.height
            };

            moveTillItFits(rectTransform, borders, percentPosOnScreen, maxFitTries, alignToFitPercentStep);
        }

        public static void FitOnScreen(RectTransform rectTransform, RectTransform screenTransform, UnityEngine.Vector2 percentPosOnScreen, int maxFitTries = 100, float alignToFitPercentStep = 0.01f)
        {
            UnityEngine.Vector3[] screenCorners = new UnityEngine.Vector3[4];
            screenTransform.GetWorldCorners(screenCorners);

            // GetWorldCorners fills bottom-left, top-left, top-right and bottom-right in that
            // order, so corners 0 and 2 are the bottom-left and top-right extremes.
            float[] borders = {
                screenCorners[0].x, screenCorners[0].y,
                screenCorners[2].x, screenCorners[2].y,
            };

            moveTillItFits(rectTransform, borders, percentPosOnScreen, maxFitTries, alignToFitPercentStep);
        }

        // 0 - left, 1 - bottom, 2 - right, 3 - top
        private static void moveTillItFits(RectTransform rectTransform, float[] borders, UnityEngine.Vector2 percentPosOnScreen, int maxFitTries = 100, float alignToFitPercentStep = 0.01f)
        {
            bool fits = false;
            int count = 0;
            do
            {
                // Setting both anchors to one point with a zero anchored position places the pivot
                // at that fraction of the parent rect.
                rectTransform.anchorMin = rectTransform.anchorMax = percentPosOnScreen;
                rectTransform.anchoredPosition = UnityEngine.Vector3.zero;

                UnityEngine.Vector3[] rectangleCorners = new Vector3[4];
                rectTransform.GetWorldCorners(rectangleCorners);
                fits = true;
                // Only one side is corrected per pass, in the order left, bottom, right, top. The
                // right and top checks use >=, so touching those borders still counts as outside.
                if (rectangleCorners[0].x < borders[0])
                { 
                    percentPosOnScreen.x += alignToFitPercentStep;
                    fits = false;
                }
                else if (rectangleCorners[0].y < borders[1])
                { 
                    percentPosOnScreen.y += alignToFitPercentStep;
                    fits = false;
                }
                else if (rectangleCorners[2].x >= borders[2])
                {
                    percentPosOnScreen.x -= alignToFitPercentStep;
                    fits = false;
                }
                else if (rectangleCorners[2].y >= borders[3])
                { 
                    percentPosOnScreen.y -= alignToFitPercentStep;
                    fits = false;
                }
                // Stops at maxFitTries even if the rect still overflows. A rect larger than the
                // borders on an axis keeps being pushed back and forth and ends only at that
                // limit.
                count++;
            } while (!fits && (count < maxFitTries));
        }
    }
}
