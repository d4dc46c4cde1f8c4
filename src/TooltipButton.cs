/*
 * Shows a tooltip only while the pointer is held: pressing instantiates the ToolTip prefab, fills
 * it from stringName and places it under GlobalController's transform at the press position;
 * releasing or leaving destroys it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TooltipButton : MonoBehaviour, IEventSystemHandler, IPointerDownHandler, IPointerExitHandler, IPointerUpHandler 
{
    public string stringName;
    private ToolTip tooltip;

	public void OnPointerDown(PointerEventData eventData)
	{
        tooltip = Instantiate( AssetManager.Load<ToolTip>("ToolTip") ) as ToolTip;
        tooltip.SetToolTip(stringName);
        tooltip.MyRect.SetParent(GlobalController.Instance.transform);
        tooltip.MyRect.anchoredPosition = eventData.position;
        tooltip.MyRect.localScale = Vector2.one;
	}

	public void OnPointerExit(PointerEventData eventData)
	{
        // A destroyed tooltip tests false, so a second exit or release does nothing.
        if (tooltip)
        {
            tooltip.Destroy();
        }
	}

	public void OnPointerUp(PointerEventData eventData)
	{
        if (tooltip)
        {
            tooltip.Destroy();
        }
	}
}
