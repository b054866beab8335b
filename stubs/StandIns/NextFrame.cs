// Stand-ins' helper for the add-ons (platform services, ads): answers delivered on a later engine frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StandIns
{
    internal static class NextFrame
    {
        struct Entry { public int frame; public Action action; }
        static readonly List<Entry> queue = new List<Entry>();

        /// <summary>Runs the action in the add-on hook of a later frame than the current one, in call order.</summary>
        internal static void Run(Action action)
        {
            queue.Add(new Entry { frame = Time.frameCount, action = action });
        }

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Init()
        {
            EngineHooks.Update += RunDue;
            EngineHooks.Reset += queue.Clear;
        }

        static void RunDue()
        {
            int now = Time.frameCount;
            for (int i = 0; i < queue.Count; i++)
            {
                Entry e = queue[i];
                if (e.frame >= now) continue;
                queue.RemoveAt(i--);
                try { e.action(); }
                catch (Exception ex) { Debug.LogException(ex); }
            }
        }
    }
}
