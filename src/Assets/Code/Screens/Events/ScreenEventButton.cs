/*
 * A screen event that carries which button was pressed, picked from a fixed set covering
 * navigation, fuel refills, box buying and a not-enough-coins case. ToString prints the button
 * name, so ButtonType.Home gives [ScreenEventButton: Home].
 */
using com.beltelor.CalroRa.Data;
using Rackspace.Collections.Immutable;
using UnityEngine;
using TypeSafeSerializer;
using com.beltelor.CalroRa.Functional;
using com.beltelor.CalroRa.Extensions;
using Rackspace.Collections.Immutable.Extensions;
using com.beltelor.CalroRa.Android.Bindings.Firebase.Analytics;
using com.beltelor.CalroRa.Android.Bindings.Firebase.Messaging.JSON;
using com.beltelor.CalroRa.Android.Notifications;
using com.beltelor.CalroRa.Android.Notifications.JSONBindings;
using com.beltelor.CalroRa.Collection;
using com.beltelor.CalroRa.Components.DebugConsole;
using com.beltelor.CalroRa.Data.bindings;
using com.beltelor.CalroRa.Functions;
using com.beltelor.CalroRa.Logger;
using com.beltelor.CalroRa.Reactive;
using DG.Tweening;
using com.beltelor.CalroRa.Debugging;

namespace Assets.Code.Screens.Events
{
	public class ScreenEventButton : ScreenEvent
	{
		public enum ButtonType
		{
			Restart,
			Home,
			NextLevel,
			Back,
			CarSelect,
			RefillFree,
			RefillBuy,
			RefillWatchAd,
			BuyBox,
			DoubleBack,
			BackBuyBox,
			NotEnoughCoins
		}

		/// <summary>
		/// Readonly, so an event always names the button it was created with.
		/// </summary>
		public readonly ButtonType button;

		public ScreenEventButton(ButtonType button)
		{
			this.button = button;
		}

		public override string ToString()
		{
			return string.Format("[ScreenEventButton: {0}]", button);
		}
	}

}
