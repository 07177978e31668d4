/*
 * Supplies one shared batch-support object through a static accessor. The backing implementation
 * has a private constructor, so its static instance is the only one, and its createBatchCfg
 * ignores every argument and always returns an empty Option.
 */
using System.Collections.Immutable;
	using Assets.Code.Models;
	using Assets.Code.Screens.Factories;
	using com.beltelor.LORVARELGame;
	using com.beltelor.LORVARELGame.Analytics;
	using com.beltelor.CalroRa.Functional;
	using com.beltelor.CalroRa.Reactive;

	namespace Assets.Code {
		public static class BatchGameSupport {
			public static IBatchGameSupport instance => FakeBatchGameSupport.instance;
		}

		internal class FakeBatchGameSupport : IBatchGameSupport {
			private FakeBatchGameSupport() { }

			public static readonly FakeBatchGameSupport instance = new FakeBatchGameSupport();

			public Option<BatchCfg> createBatchCfg(
				ImmutableArray<WorldModel> wModels, IRxRef<bool> batchUnlockedAll, LORVARELAnalytics analytics, DialogFactory dialogFactory
			) => F.none<BatchCfg>();
		}
	}
