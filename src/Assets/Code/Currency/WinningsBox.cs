/*
 * Holds the scene references for a winnings box: click forwarders for opening the box and doubling
 * coins, the coin text, a won-car button, closed and opened box images, three tweens, three
 * particle systems and a spinner. The class declares no methods, so it only groups these
 * references.
 */
using System;
using Assets.Code.Configuration;
using Assets.Code.Models;
using Assets.Code.Screens.Forwarded.Store;
using com.beltelor.CalroRa.Functional;
using DG.Tweening;
using UnityEngine;
using com.beltelor.CalroRa.Components;
using com.beltelor.CalroRa.Reactive;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace Assets.Code.Currency
{
    public class WinningsBox : MonoBehaviour
    {
        public UIClickForwarder box;
        public UIClickForwarder doubleCoins;
        public Text coinAmountText;

        public CarButtonWon carButton;

        public Image boxClosed;
        public Image boxOpenCoins;
        public DOTweenAnimation boxPopAnimation;
        public DOTweenAnimation doubleUpAnimation;
        public DOTweenAnimation doubleAdAnimation;
        public ParticleSystem openingFlash;
        public ParticleSystem openingFlashBang;
        public ParticleSystem glitter;

        public Transform spinner;
    }
}
