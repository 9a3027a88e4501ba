using System;

/// <summary>
/// The Resources path of the prefab that PrefabManager instantiates for a component type.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class PrefabAttribute : Attribute
{
    public string path;

    public PrefabAttribute(string path)
    {
        this.path = path;
    }
}
