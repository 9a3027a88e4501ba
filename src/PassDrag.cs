/*
 * Forwards drag events received on this object to a ScrollRect, so dragging here scrolls it. Each
 * event is also relayed by SendMessage to the scroll's GameObject, and OnDrag first notifies the
 * debug connector.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PassDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	public ScrollRect scroll;
	public DebugConnector debug;
	
	public void OnDrag(PointerEventData eventData)
	{
		debug.onScrollDrag();
		scroll.OnDrag(eventData);
		
		// Send all message methods here
		scroll.SendMessage( "OnDrag", eventData ); 

		
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		scroll.OnBeginDrag(eventData);

		// Send all message methods here
 		scroll.SendMessage( "OnBeginDrag", eventData, SendMessageOptions.DontRequireReceiver );

	}

	public void OnEndDrag(PointerEventData eventData)
	{
		scroll.OnEndDrag(eventData);

		// Send all message methods here	
 		scroll.SendMessage( "OnEndDrag", eventData, SendMessageOptions.DontRequireReceiver );
	}
}
