/*
 * Applies a shared color material to the Image and/or SpriteRenderer on the same GameObject,
 * chosen by a ColorType. UIColors loads one UI material and one sprite material per enum value
 * from Resources on its first lookup and keeps them cached. UIColorController requests them
 * through GameplayContext.Get.colors at Start and again whenever SetColorType changes the type.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game
{
    public class UIColorController : MonoBehaviour
    {
        public UIColors.ColorType colorType;

        UnityEngine.UI.Image image;
        SpriteRenderer spriteRenderer;

        void Start()
        {
            image = GetComponent<UnityEngine.UI.Image>();
            spriteRenderer = GetComponent<SpriteRenderer>();
            // Either component may be missing, and Refresh skips whichever one is null.
            Refresh();
        }

        void Refresh()
        {
            if (image != null)
            {
                image.material = GameplayContext.Get.colors.GetMaterialfor(colorType);
            }
            if(spriteRenderer != null)
            {
                // sharedMaterial assigns the material asset itself, so every sprite of this type
                // uses the same material.
                spriteRenderer.sharedMaterial = GameplayContext.Get.colors.GetMaterialfor(colorType, true);
            }
            // Turning the object off and back on re-runs OnDisable and OnEnable on its components.
            // The check prevents an inactive object from being switched on.
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
                gameObject.SetActive(true);
            }
        }

        public void SetColorType(UIColors.ColorType type)
        {
            // Passing the current type again skips both the reload and the toggle.
            if(type != colorType)
            {
                colorType = type;
                Refresh();
            }
            
        }
    }

    [System.Serializable]
    public class UIColors
    {

        /// <summary>
        /// The names, lowercased, form the resource paths. For example, FRAMES loads
        /// UIMaterials/frames and UIMaterials/frames_sprite.
        /// </summary>
        public enum ColorType
        {
            MAIN_COLOR = 0,
            FRAMES = 1,
            SHADOWS = 4,
            WINDOW_BACKGROUNDS = 5,
            FULLSCREEN_BACKGROUNDS = 12,
            CARDS_BACKGROUND = 15,
            POSITIVE_BUTTONS = 2,
            NEUTRAL_BUTTONS = 3,
            NEGATIVE_BUTTONS = 6,
            SECONDARY_BUTTONS = 14,
            BASIC_RIBBON = 7,
            SECONDARY_RIBBON = 16,
            PLAYER_RIBBON = 10,
            GAMEPLAY_RIBBON = 13,
            PROGRESSBAR = 11,
            PLAYER_COLOR = 8,
            OPPONENT_COLOR = 9,
            SETTINGS_COLOR = 17,
            UPGRADEBAR = 18
        };

        private Dictionary<ColorType, Material> colorTypeToUIMaterial;
        private Dictionary<ColorType, Material> colorTypeToSpriteMaterial;

        public Material GetMaterialfor(ColorType type, bool spriteMode = false)
        {
            // Both dictionaries are filled together on the first call, so checking one of them is
            // enough. A missing resource is stored as null, so the lookup still succeeds and
            // returns null without logging.
            if (colorTypeToUIMaterial == null)
            {
                colorTypeToUIMaterial = new Dictionary<ColorType, Material>();
                colorTypeToSpriteMaterial = new Dictionary<ColorType, Material>();
                foreach (var item in System.Enum.GetValues(typeof(ColorType)) as ColorType[])
                {
                    string str = "UIMaterials/" + item.ToString().ToLower();
                    colorTypeToUIMaterial[item] = Resources.Load<Material>(str);
                    colorTypeToSpriteMaterial[item] = Resources.Load<Material>(str + "_sprite");
                }
            }

            Material mat;
            // An error is logged only for a value outside the enum, such as an arbitrary int cast
            // to ColorType.
            if((spriteMode ? colorTypeToSpriteMaterial : colorTypeToUIMaterial).TryGetValue(type, out mat) == false)
            {
                mat = null;
                UnityEngine.Debug.LogError("Couldn't find color for " + type + "!");
            }
            return mat;
        }
    }
}
