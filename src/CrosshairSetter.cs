/*
 * Applies the inspector-chosen crosshair sprite and tint to the assigned SpriteRenderer once, in
 * Awake; the tint defaults to white.
 */
using UnityEngine;


public class CrosshairSetter : MonoBehaviour
    {
        [SerializeField] SpriteRenderer spriteRenderer;
        [SerializeField] [Space] Sprite crosshairSprite;
        [SerializeField] Color crosshairColor = Color.white;

        private void Awake()
        {
            spriteRenderer.sprite = crosshairSprite;
            spriteRenderer.color = crosshairColor;
        }
    }
