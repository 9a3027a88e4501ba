/*
 * Fades a screen crosshair in and out and keeps it pinned over the weapon's arrow spawn point.
 * SetCrosshairVisible records the fade's start and end alpha, delay and duration, and Update
 * advances the fade until the current alpha reaches the target. Timing uses real time, so fades
 * ignore the game's time scale.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay.Player
{
    public class PlayerCrosshair : MonoBehaviour
    {
        public Image crosshairImage;
        public Sprite[] crosshairLevels;
        public RectTransform crosshairRect;
        public ScopeLens[] scopeLens;
        public bool enableGUICrosshair = true;

        public float fadeInDelay = 0.5f;
        public float fadeInDuration = 0.5f;
        public float fadeOutDelay = 0.5f;
        public float fadeOutDuration = 0.5f;

        private float lastFadeStart;
        private float currentAlpha;
        private float lastTargetAlpha;
        private float targetAlpha;
        private float currentFadeDelay;
        private float currentFadeDuration;

        private PlayerWeapon playerWeapon;

        private void Start()
        {
            playerWeapon = GetComponent<PlayerWeapon>();
            SetCrosshairVisible(false, true);
        }

        void Update()
        {
            if (currentAlpha != targetAlpha)
            {
                UpdateCrosshairAlphaFade();
            }

            if (currentAlpha > 0.0f)
            {
                UpdateCrosshairPositionFromScope();
            }
        }

        void OnEnabled()
        {
            currentAlpha = 0f;
        }

        void UpdateCrosshairAlphaFade()
        {
            // Example: a fade-in with a 0.5 s delay and 0.5 s duration, checked 0.75 s after it
            // starts, gives delta 0.25, position 0.5 and alpha 0.5 when starting from 0.
            float delta = Mathf.Max(0.0f, Time.realtimeSinceStartup - lastFadeStart - currentFadeDelay);
            float fadePosition = Mathf.Clamp(delta / currentFadeDuration, 0.0f, 1.0f);
            float newAlpha = Mathf.Lerp(lastTargetAlpha, targetAlpha, fadePosition);
            currentAlpha = newAlpha;
            SetCrosshairAlpha(currentAlpha);
        }

        void UpdateCrosshairPositionFromScope()
        {
            Vector3 scopePos = playerWeapon.arrowSpawnTransform.position;
            // Viewport coordinates run 0 to 1 across the screen, which matches anchor space, so
            // setting both anchors puts the crosshair over the spawn point.
            Vector2 crosshairPos = Camera.main.WorldToViewportPoint(scopePos);
            crosshairRect.anchorMin = crosshairRect.anchorMax = crosshairPos;
        }

        void SetCrosshairAlpha(float alpha)
        {
            // With the GUI crosshair off, currentAlpha still changes but the image is left
            // untouched.
            if (enableGUICrosshair)
            {
                crosshairImage.color = new Color(1.0f, 1.0f, 1.0f, alpha);
            }
        }

        public void SetCrosshairVisible(bool visible, bool immediate = false)
        {
            // This local shadows the field of the same name.
            float targetAlpha = visible ? 1f : 0f;
            currentFadeDuration = visible ? fadeInDuration : fadeOutDuration;
            currentFadeDelay = visible ? fadeInDelay : fadeOutDelay;
            if (immediate)
            {
                // An immediate change sets start, current and target alike, so Update has no fade
                // left to run.
                currentAlpha = lastTargetAlpha = this.targetAlpha = targetAlpha;
                SetCrosshairAlpha(targetAlpha);
            }
            else
            {
                // Starting from the current alpha lets a reversed fade continue from its partial
                // value instead of jumping.
                lastTargetAlpha = currentAlpha;
                this.targetAlpha = targetAlpha;
                lastFadeStart = Time.realtimeSinceStartup;
            }
        }
    }
}
