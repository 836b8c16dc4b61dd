/*
 * Tells MobileControls whether the pointer is over this UI element by setting its shared mouseOver
 * flag on pointer enter and exit.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Werewolf.Farm.Components;

public class IsOverScript : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler
{
    public void OnPointerEnter(PointerEventData eventData)
    {
        MobileControls.instance.mouseOver = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        MobileControls.instance.mouseOver = false;
    }
}
