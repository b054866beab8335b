// Stand-in for Unity's event system (UnityEngine.EventSystems): the EventSystem component and raycaster base.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
		static readonly List<EventSystem> s_Systems = new List<EventSystem>();

		public static EventSystem current
		{
			get { return s_Systems.Count > 0 ? s_Systems[0] : null; }
			// An EventSystem not yet listed, or null, is inserted at the front in this stub; Unity
			// logs an error and leaves the list unchanged.
			set
			{
				s_Systems.Remove(value);
				s_Systems.Insert(0, value);
			}
		}

		void OnEnable()
		{
			s_Systems.Add(this);
		}

		void OnDisable()
		{
			s_Systems.Remove(this);
		}

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void HookReset()
		{
			EngineHooks.Reset += s_Systems.Clear;
		}
	}

	public abstract class BaseRaycaster : UIBehaviour
	{
		public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);
	}
}
