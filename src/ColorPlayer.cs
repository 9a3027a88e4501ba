/*
 * In edit mode only, recolors the attached Graphic each frame with the player or enemy color from
 * the shared ColorController when forceChangeColors is on.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Graphic))]
[ExecuteInEditMode]
public class ColorPlayer : MonoBehaviour
{
    public bool isPlayer = true;

    void Update()
    {
        if (!Application.isPlaying)
        {
            if (GlobalManager.instance == null)
            {
                // In edit mode the instance may be unset, so it is looked up in the scene.
                GlobalManager.instance = FindObjectOfType<GlobalManager>();
            }

            if (GlobalManager.instance.colorController.forceChangeColors)
            {
                Graphic graphic = GetComponent<Graphic>();
                graphic.color = isPlayer ? GlobalManager.instance.colorController.playerColor :
                                GlobalManager.instance.colorController.enemyColor;
            }
        }
    }
}
