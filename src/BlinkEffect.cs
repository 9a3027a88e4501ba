/*
 * Gives the attached Image a new material using the UI/Blink shader and keeps its shader
 * properties in step with the rect size and the inspector fields. OnEnable pushes every value
 * once; Update then compares each against a cached last value and resends only the ones that
 * changed, so a property is set once per change rather than every frame. OnDisable takes the
 * material off the Image.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class BlinkEffect : MonoBehaviour
{
    public Texture2D blinkTexture;
    public float blinkWidth;
    public float blinkAngle;
    public float blinkTime;
    public float delayTime;

    Image image;
    Material material;

    float lastWidth;
    float lastHeight;
    float lastBlinkWidth;
    float lastBlinkAngle;
    float lastBlinkTime;
    float lastDelayTime;

    void OnEnable()
    {
        image = GetComponent<Image>();
        // A fresh material is made on each enable, so each instance drives its own shader values.
        image.material = material = new Material(Shader.Find("UI/Blink"));
        material.SetTexture("_BlinkTex", blinkTexture);
        // These calls need material assigned above, and they also seed the cached last values that
        // Update compares against.
        SetWidth();
        SetHeight();
        SetBlinkWidth();
        SetBlinkAngle();
        SetBlinkTime();
        SetDelayTime();
    }

    void OnDisable()
    {
        image.material = material = null;
    }

    void SetWidth()
    {
        lastWidth = image.rectTransform.rect.width;
        material.SetFloat("_Width", lastWidth);
    }

    void SetHeight()
    {
        lastHeight = image.rectTransform.rect.height;
        material.SetFloat("_Height", lastHeight);
    }

    void SetBlinkWidth()
    {
        lastBlinkWidth = blinkWidth;
        material.SetFloat("_BlinkWidth", lastBlinkWidth);
    }

    void SetBlinkAngle()
    {
        lastBlinkAngle = blinkAngle;
        material.SetFloat("_Angle", lastBlinkAngle);
    }

    void SetBlinkTime()
    {
        lastBlinkTime = blinkTime;
        material.SetFloat("_Speed", lastBlinkTime);
    }

    void SetDelayTime()
    {
        lastDelayTime = delayTime;
        material.SetFloat("_Delay", lastDelayTime);
    }

    public void Update()
    {
        if (image.rectTransform.rect.width != lastWidth)
        {
            SetWidth();
        }
        if (image.rectTransform.rect.height != lastHeight)
        {
            SetHeight();
        }
        if (lastBlinkWidth != blinkWidth)
        {
            SetBlinkWidth();
        }
        if (lastBlinkAngle != blinkAngle)
        {
            SetBlinkAngle();
        }
        if (lastBlinkTime != blinkTime)
        {
            SetBlinkTime();
        }
        if (lastDelayTime != delayTime)
        {
            SetDelayTime();
        }
    }
}
