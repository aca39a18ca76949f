using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// While enabled, takes the drags on its object so they do not scroll the map behind.
/// </summary>
public class UiConsumeDragEvents : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	public void OnBeginDrag(PointerEventData eventData)
	{
	}

	public void OnDrag(PointerEventData eventData)
	{
	}

	public void OnEndDrag(PointerEventData eventData)
	{
	}
}
