// Stand-in for SRDebugger (SRDebug, SRDebugger.Services) and SRF's string Fmt extension: a debug panel with a real visible state.
using UnityEngine;

namespace SRDebugger.Services
{
    public interface IDebugService
    {
        bool IsDebugPanelVisible { get; }
        void ShowDebugPanel(bool requireEntryCode = true);
        void HideDebugPanel();
    }

    internal sealed class DebugService : IDebugService
    {
        public bool IsDebugPanelVisible { get; private set; }

        /// <summary>
        /// requireEntryCode is ignored in this stub, while SRDebugger asks for its PIN entry code
        /// first when that option is enabled.
        /// </summary>
        public void ShowDebugPanel(bool requireEntryCode = true)
        {
            if (IsDebugPanelVisible) return;
            IsDebugPanelVisible = true;
            Debug.Log("SRDebugger: debug panel shown");
        }

        public void HideDebugPanel()
        {
            if (!IsDebugPanelVisible) return;
            IsDebugPanelVisible = false;
            Debug.Log("SRDebugger: debug panel hidden");
        }
    }
}

public static class SRDebug
{
    static SRDebugger.Services.DebugService instance = new SRDebugger.Services.DebugService();

    public static SRDebugger.Services.IDebugService Instance { get { return instance; } }

    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void Init()
    {
        EngineHooks.Reset += () => instance = new SRDebugger.Services.DebugService();
    }
}

namespace SRF
{
    public static class SRFStringExtensions
    {
        public static string Fmt(this string formatString, params object[] args)
        {
            return string.Format(formatString, args);
        }
    }
}
