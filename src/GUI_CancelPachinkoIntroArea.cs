using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Any press in this area skips the intro.
/// </summary>
public class GUI_CancelPachinkoIntroArea : MonoBehaviour, IPointerDownHandler  // required interface when using the OnPointerDown method.
{
	public void OnPointerDown( PointerEventData eventData )
	{
		GUIPachinko.Instance.FastForwardIntro();
	}
}
