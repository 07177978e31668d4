/*
 * Analytics wrapper that passes each report to the backing analytics only in a built app, so
 * events raised in the Unity editor are dropped.
 */
using com.beltelor.LORVARELGame.Analytics;

namespace Assets.Code.Init
{
    public class LoaderAnalytics : LORVARELAnalytics
    {
        readonly LORVARELAnalytics backing;

        public LoaderAnalytics(LORVARELAnalytics backing) {
            this.backing = backing;
        }

        static bool isApp => !UnityEngine.Application.isEditor;

        public void report(IAnalyticsEvent data, bool skipWhitelist) {
            if (isApp) backing.report(data, skipWhitelist);
        }
    }
}
