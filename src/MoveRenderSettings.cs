/*
 * Stores seven RenderSettings values as serializable fields. FromCurrentRenderSettings reads them
 * into a new instance, and ApplyToCurrentRenderSettings writes an instance's values back, so the
 * two round-trip the scene's look.
 */
using System;
using UnityEngine;

/// <summary>
/// A copy of the fog and ambient RenderSettings, kept with a level scene and applied when it shows.
/// </summary>
[Serializable]
public class MoveRenderSettings
{
    public bool fog;
    public Color fogColor;
    public FogMode fogMode;
    /// <summary>
    /// Density is used by the exponential fog modes; the start and end distances are used only by
    /// linear fog.
    /// </summary>
    public float fogDensity;
    public float fogStartDistance;
    public float fogEndDistance;
    public Color ambientLight;

    /// <summary>
    /// Returns a new object and leaves this instance unchanged, so the caller has to keep the
    /// result.
    /// </summary>
    public MoveRenderSettings FromCurrentRenderSettings()
    {
        return new MoveRenderSettings
        {
            fog = RenderSettings.fog,
            fogColor = RenderSettings.fogColor,
            fogMode = RenderSettings.fogMode,
            fogDensity = RenderSettings.fogDensity,
            fogStartDistance = RenderSettings.fogStartDistance,
            fogEndDistance = RenderSettings.fogEndDistance,
            ambientLight = RenderSettings.ambientLight,
        };
    }

    public void ApplyToCurrentRenderSettings()
    {
        // These are global settings, so they hold for every camera until something sets them
        // again.
        RenderSettings.fog = fog;
        RenderSettings.fogColor = fogColor;
        RenderSettings.fogMode = fogMode;
        RenderSettings.fogDensity = fogDensity;
        RenderSettings.fogStartDistance = fogStartDistance;
        RenderSettings.fogEndDistance = fogEndDistance;
        RenderSettings.ambientLight = ambientLight;
    }
}
