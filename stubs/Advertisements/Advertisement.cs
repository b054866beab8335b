// Stand-in for Unity Ads (UnityEngine.Advertisements): ready once initialised; a shown ad answers on a later frame.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isSupported { get { return true; } }
        public static bool isInitialized { get; private set; }

        /// <summary>Test-side only: the result the next shown ad answers with (Finished when not set).</summary>
        public static ShowResult? NextResult;

        public static void Initialize(string gameId, bool testMode = false)
        {
            isInitialized = true;
            Debug.Log("Ads: initialised (game id " + (gameId ?? "none") + ", test mode " + testMode + ")");
        }

        /// <summary>
        /// Ignores placementId and reports ready as soon as Initialize has run, unlike Unity Ads,
        /// where a placement is ready only once its ad has loaded.
        /// </summary>
        public static bool IsReady(string placementId = null)
        {
            return isInitialized;
        }

        public static void Show(string placementId = null, ShowOptions options = null)
        {
            ShowResult result = ShowResult.Failed;
            if (isInitialized)
            {
                result = NextResult ?? ShowResult.Finished;
                NextResult = null;
            }
            Debug.Log("Ads: showing " + (placementId ?? "default placement"));
            StandIns.NextFrame.Run(() =>
            {
                Debug.Log("Ads: " + (placementId ?? "default placement") + " " + result);
                options?.resultCallback?.Invoke(result);
            });
        }

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Init()
        {
            EngineHooks.Reset += () => { isInitialized = false; NextResult = null; };
        }
    }
}
