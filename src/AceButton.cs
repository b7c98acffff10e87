using System;
using UnityEngine;
using UnityEngine.EventSystems;

// The button itself is the sender, so its name (play, pause, Button_Up...) reaches the handlers.
public class AceButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public static event EventHandler buttonDown, buttonUp;

	public void OnPointerDown (PointerEventData eventData)
	{
		if (buttonDown != null)
			buttonDown (this, null);
	}

	public void OnPointerUp (PointerEventData eventData)
	{
		if (buttonUp != null)
			buttonUp (this, null);
	}
}
