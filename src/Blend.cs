/*
 * A popup-layer view, hidden on creation, whose click pops the top window from WindowManager
 * unless SetActivePop(false) has switched that off.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Blend : ViewBase<BlendConnector>, IBlend
{
    bool isActivePop = true;

    public Blend() : base("GUI/Popup/Blend", ESortLayer.BLEND)
    {
        Visible = false;

        // Any pointer click on the connector's EventTrigger routes to Close.
        var entry = new EventTrigger.Entry { eventID = EventTriggerType.PointerClick };
        entry.callback.AddListener((eventData) => { Close(); });
        connector.eventTrigger.triggers.Add(entry);
    }

    public void Close()
    {
        if (isActivePop)
        {
            WindowManager.Get.Pop();
        }
    }

    public void Set(bool value)
    {
        Visible = value;
    }

    public void SetActivePop(bool value)
    {
        isActivePop = value;
    }

    public void SetSortLayer()
    {
        SetSortLayer(ESortLayer.BLEND);
    }
}
