// Stand-in for Unity's event system (UnityEngine.EventSystems): a pointer click on one object, for the host.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public static class EventSystemHost
	{
		// As the input module does on press and release over target: down goes up the parents to the first
		// object with a down handler (else the click handler is the pressed object), up goes to the pressed
		// object, and click goes to it only if it is also the first click handler up from target.
		public static bool Click(GameObject target, Vector2 screenPosition)
		{
			if (target == null || !target.activeInHierarchy)
				return false;
			var data = new PointerEventData(EventSystem.current)
			{
				position = screenPosition,
				pressPosition = screenPosition,
				button = PointerEventData.InputButton.Left,
				clickCount = 1
			};

			GameObject pressed = null;
			for (Transform t = target.transform; t != null && pressed == null; t = t.parent)
				if (Execute<IPointerDownHandler>(t.gameObject, h => h.OnPointerDown(data)))
					pressed = t.gameObject;
			bool handled = pressed != null;
			if (pressed == null)
				pressed = GetEventHandler<IPointerClickHandler>(target);
			data.pointerPress = pressed;
			if (pressed == null)
				return false;

			handled |= Execute<IPointerUpHandler>(pressed, h => h.OnPointerUp(data));
			if (pressed == GetEventHandler<IPointerClickHandler>(target))
				handled |= Execute<IPointerClickHandler>(pressed, h => h.OnPointerClick(data));
			return handled;
		}

		static bool ShouldSendTo(Component c)
		{
			var b = c as Behaviour;
			return b == null || b.isActiveAndEnabled;
		}

		// Every handler component on go receives the event; an exception is logged and the rest still run.
		static bool Execute<T>(GameObject go, Action<T> call) where T : class, IEventSystemHandler
		{
			if (go == null)
				return false;
			var handlers = new List<T>();
			foreach (Component c in go.GetComponents<Component>())
				if (c is T h && ShouldSendTo(c))
					handlers.Add(h);
			foreach (T h in handlers)
			{
				try { call(h); }
				catch (Exception e) { Debug.LogException(e); }
			}
			return handlers.Count > 0;
		}

		static GameObject GetEventHandler<T>(GameObject root) where T : class, IEventSystemHandler
		{
			for (Transform t = root.transform; t != null; t = t.parent)
				foreach (Component c in t.gameObject.GetComponents<Component>())
					if (c is T && ShouldSendTo(c))
						return t.gameObject;
			return null;
		}
	}
}
