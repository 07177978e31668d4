using System.Collections.Generic;
using com.beltelor.GoogleAnalytics;
using com.beltelor.LORVARELGame.Analytics;
using com.beltelor.CalroRa.Android;
using com.beltelor.CalroRa.Android.Bindings.Firebase.Analytics;
using com.beltelor.CalroRa.Data;
using com.beltelor.CalroRa.Extensions;
using com.beltelor.CalroRa.Functional;
using UnityEngine;

namespace Assets.Code.Init
{
    /// <summary>
    /// Analytics event for redeeming a code. An empty failure means success.
    /// </summary>
    public class AE_BatchRedeem : IConvertableToGAEvent, IFirebaseEvent
    {
        public string eventName => "batch_redeem";

        public readonly string code;
        public readonly Option<string> failure;

        public AE_BatchRedeem(
            string code,
            Option<string> failure
        ) {
            this.code = code;
            this.failure = failure;
        }

        /// <summary>
        /// On success the GA label is the code. On failure it is the error message cut to 500
        /// characters, and the code is left out.
        /// </summary>
        public GAEvent toGA() => new GAEvent(
            eventName, failure.fold("success", "error"),
            failure.fold(code, a => a.trimTo(500))
        );

        /// <summary>
        /// The code is always sent. The failure parameter is added only when one is present and is
        /// trimmed from the left.
        /// </summary>
        public IDictionary<string, OneOf<string, long, double>> firebaseParams() =>
            FirebaseEvent.createEmptyParams()
            .addAnd("code", code.firebaseParam())
            .addOptAnd("failure", failure.map(f => f.firebaseParam(FirebaseEvent.Trim.Left)));
    }

    /// <summary>
    /// Analytics event for a restore. Same rules as the redeem event, but without a code.
    /// </summary>
    public class AE_BatchRestore : IConvertableToGAEvent, IFirebaseEvent
    {
        public string eventName => "batch_restore";

        public readonly Option<string> failure;

        public AE_BatchRestore(Option<string> failure) {
            this.failure = failure;
        }

        /// <summary>
        /// On success no label is sent.
        /// </summary>
        public GAEvent toGA() => new GAEvent(
            eventName, failure.fold("success", "error"),
            failure.fold(null as string, a => a.trimTo(500))
        );

        public IDictionary<string, OneOf<string, long, double>> firebaseParams() =>
            FirebaseEvent.createEmptyParams()
            .addOptAnd("failure", failure.map(f => f.firebaseParam(FirebaseEvent.Trim.Left)));
    }
}
