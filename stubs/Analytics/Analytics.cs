// Stand-in for Unity Analytics (UnityEngine.Analytics): events are printed and the last ones kept for reading back.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform }

    public static class Analytics
    {
        public class SentEvent
        {
            public string Name;
            public Dictionary<string, object> Parameters;
        }

        const int Kept = 100;
        static readonly List<SentEvent> sent = new List<SentEvent>();

        /// <summary>The last events sent, oldest first.</summary>
        public static IReadOnlyList<SentEvent> SentEvents { get { return sent; } }

        /// <summary>
        /// Always returns Ok and keeps every parameter, unlike Unity Analytics, which can reject an
        /// event with results such as NotInitialized or TooManyItems.
        /// </summary>
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            return Record(customEventName, eventData == null ? new Dictionary<string, object>() : new Dictionary<string, object>(eventData));
        }

        public static AnalyticsResult Transaction(string productId, decimal amount, string currency)
        {
            return Record("transaction", new Dictionary<string, object> { { "productId", productId }, { "amount", amount }, { "currency", currency } });
        }

        static AnalyticsResult Record(string name, Dictionary<string, object> parameters)
        {
            sent.Add(new SentEvent { Name = name, Parameters = parameters });
            if (sent.Count > Kept) sent.RemoveAt(0);
            Debug.Log("Analytics: " + name + " {" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}");
            return AnalyticsResult.Ok;
        }

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Init()
        {
            EngineHooks.Reset += sent.Clear;
        }
    }
}
