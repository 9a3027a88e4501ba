/*
 * Base for views that instantiate a Resources prefab under a parent and keep the T component on
 * its root as `connector`. The new view is placed among its siblings just before the first sibling
 * whose SortLayerComponent has a higher layer, so higher layers draw on top. A third constructor
 * wraps an existing component without loading anything or setting a layer.
 */
using UnityEngine;


public abstract class ViewBase<T> where T : MonoBehaviour
{
    public T connector;
    public GameObject view;

    public ViewBase(string prefabPath, ESortLayer sortLayer = ESortLayer.MAIN)
    {
        // Requires a MainCanvas in the scene. This constructor also calls DisposeRunningInstance
        // on the CrosspromoController singleton.
        Transform canvas = Object.FindObjectOfType<MainCanvas>().transform;
        Object original = Resources.Load(prefabPath);
        // Passing false keeps the prefab's local transform instead of its world position.
        view = (GameObject)Object.Instantiate(original, canvas, false);
        SetSortLayer(canvas, sortLayer);
        this.parent = canvas;
        connector = view.GetComponent<T>();
        BetterSingleton<QuaroVio.Crosspromo.CrosspromoController>.get.DisposeRunningInstance();
    }

    public ViewBase(string prefabPath, Transform parent, ESortLayer sortLayer = ESortLayer.MAIN)
    {
        Object original = Resources.Load(prefabPath);
        view = (GameObject)Object.Instantiate(original, parent, false);
        SetSortLayer(parent, sortLayer);
        this.parent = parent;
        connector = view.GetComponent<T>();
    }

    /// <summary>
    /// Uses an existing object as it is: nothing is loaded, parented or layered.
    /// </summary>
    public ViewBase(T connector)
    {
        this.connector = connector;
        view = this.connector.gameObject;
    }

    public bool Visible
    {
        get { return view.activeSelf; }
        set { view.SetActive(value); }
    }

    public virtual void Dispose()
    {
        // Destroy takes effect at the end of the frame, but the references are cleared at once.
        Object.Destroy(view);
        connector = null;
        view = null;
    }

    Transform parent;

    private void SetSortLayer (Transform parent, ESortLayer sortLayer)
    {
        int spawnIndex = GetSpawnIndex (parent, sortLayer);
        SortLayerComponent component = view.AddComponent <SortLayerComponent> ();
        component.sortLayer = (int)sortLayer;
        view.transform.SetSiblingIndex(spawnIndex);
    }

    protected void SetSortLayer(ESortLayer sortLayer)
    {
        int spawnIndex = GetSpawnIndex(parent, sortLayer);
        SortLayerComponent component = view.AddComponent<SortLayerComponent>();
        component.sortLayer = (int)sortLayer;
        view.transform.SetSiblingIndex(spawnIndex);
    }
    
    /// <summary>
    /// Example: sibling layers [0, 0, 2], plus one sibling with no component that is skipped. Layer
    /// 1 gets the index of the layer-2 sibling, and layer 2 gets childCount, because only a
    /// strictly higher layer stops the search, so equal layers stack after existing ones.
    /// </summary>
    private int GetSpawnIndex(Transform parent, ESortLayer sortLayer)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            SortLayerComponent sortLayerComponent = child.GetComponent<SortLayerComponent>();
            if(sortLayerComponent != null)
            {
                if (sortLayerComponent.sortLayer > (int)sortLayer)
                {
                    return i;
                }
            }
        }

        return parent.childCount;
    }
}
