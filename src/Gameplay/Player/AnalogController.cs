/*
 * Positions an on-screen analog stick from screen coordinates and moves its gauge anchors by the
 * finger offset. SetPosition sets the base and clears the offset. SetFingerOffset moves the stick
 * slightly toward the finger and shifts the gauge.
 */
using UnityEngine;

namespace Gameplay.Player {
	public class AnalogController : MonoBehaviour {
    public float fingerToGaugeDivider = 5;
    public float fingerToBasePositionFactor = 0.15f;
    public float maxAnchorOffset = 0.3f;
    public RectTransform gaugeTransform;

    private RectTransform transformToMove;
    private Vector2 basePosition;
    private Vector2 fingerOffset;
    private Vector2 thirdOfScreen;
    private Canvas canvas;

    private void Awake() {
      transformToMove = (RectTransform)transform;
      canvas = FindObjectOfType<Canvas>();
      // Computed once, so later resolution changes are not reflected.
      thirdOfScreen = new Vector2(Screen.width, Screen.height) / 3;
    }

    public void SetPosition(Vector2 position) {
      basePosition = position;
      fingerOffset = Vector2.zero;
      UpdatePosition();
    }

    public void SetFingerOffset(Vector2 offset) {
      fingerOffset = offset;
      UpdatePosition();
      SetRotationBaseOnOffset(offset);
    }

    private void UpdatePosition() {
      var newPosition = basePosition;
      newPosition += fingerOffset * fingerToBasePositionFactor;
      transformToMove.anchoredPosition = newPosition / canvas.scaleFactor;
    }

    private void SetRotationBaseOnOffset(Vector2 fingerOffset) {
      Vector2 gaugeOffset = Vector2.zero;
      // Example: a 900x600 screen gives thirds of 300x200. An offset of (150, 0), a divider of 5
      // and a scale factor of 1 give (0.1, 0), which is under the 0.3 clamp, so both anchors
      // become (0.6, 0.5).
      gaugeOffset = new Vector2(fingerOffset.x / thirdOfScreen.x, fingerOffset.y / thirdOfScreen.y);
      gaugeOffset = gaugeOffset / fingerToGaugeDivider / canvas.scaleFactor;
      if (gaugeOffset.magnitude > maxAnchorOffset)
        gaugeOffset = gaugeOffset.normalized * maxAnchorOffset;

      gaugeOffset += new Vector2(0.5f, 0.5f);
      gaugeTransform.anchorMin = gaugeTransform.anchorMax = gaugeOffset;
    }
  }
}
