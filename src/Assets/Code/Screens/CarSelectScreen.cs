/*
 * Car picker that lays the current world's sorted cars out as carousel pages of itemsPerPage
 * buttons, remembers the last picked unlocked car per world in player prefs, and reports picks
 * through the inherited carClick stream. init wires the arrows, pagination and random button once,
 * and initPages builds the pages. OnEnable rebuilds the pages on later enables, once the first
 * build has set initialized. The carousel's page stream keeps currentPage and the random button's
 * pop-up in step. A click on a car that is not on the shown page only scrolls to that car.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Assets.Code.Init;
using Assets.Code.Models;
using com.beltelor.CalroRa.Audio;
using com.beltelor.CalroRa.Concurrent;
using com.beltelor.CalroRa.Components;
using com.beltelor.CalroRa.Data;
using com.beltelor.CalroRa.Extensions;
using com.beltelor.CalroRa.Functional;
using com.beltelor.CalroRa.Logger;
using DG.Tweening;
using game_general.Utils.Behaviours;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
using UnityEngine.UI;
using Assets.Code.Configuration;
using com.beltelor.CalroRa.GenericEventStream;
using Assets.Code.UI;
using Assets.Vendor.CalroRa.Audio.Provider;

namespace Assets.Code.Screens {
  public class CarSelectScreen : CarSelectScreenBase {
    [SerializeField] GameObject grid;
    [SerializeField, FormerlySerializedAs("button")] CarButtonLockable buttonPrefab;
    [SerializeField] UIClickForwarder nextButton;
    [SerializeField] UIClickForwarder prevButton;
    [SerializeField] Carousel carousel;
    [SerializeField] BlockBar pagination;
    [SerializeField] PlayRandomCarButton playRandomCarButton;
    /// <summary>
    /// Default only; initPages overwrites it from the car select config when the game config is an
    /// FKRsGameConfig.
    /// </summary>
    [SerializeField, FormerlySerializedAs("ItemsPerPage")] int itemsPerPage = 4;
    /// <summary>
    /// The pref key ends with the world prefix, so each world keeps its own last car.
    /// </summary>
    PrefVal<string> lastSku;
    int currentPage;
    List<CarButtonLockable> buttons;
    ImmutableArray<CarsSkinModel> cars;
    bool initialized;

    #region screen base

    protected override void init() {
      initPages();

      prevButton.onClick.subscribe(_ => {
        analytics.report(new AE_UIButtonClick("Car prev button"));
        carousel.prevPage();
      });

      nextButton.onClick.subscribe(_ => {
        analytics.report(new AE_UIButtonClick("Car next button"));
        carousel.nextPage();
      });

      carousel.movementComplete.subscribe(_ => Log.rdebug("Carousel movement complete"));

      playRandomCarButton.button.uiClick().subscribe(_ => playRandomCar());
      // Pagination blocks count from 1 and carousel pages count from 0, hence the -1 here and the
      // +1 below.
      pagination.click.subscribe(number => carousel.setPage(number - 1));
      carousel.page.subscribe(index => pagination.activeActions = index + 1);

      // Each page change updates currentPage, which buttonClicked compares against, and
      // re-evaluates the random button's pop-up for the newly shown cars.
      carousel.page.subscribe(p => {
        currentPage = p;
        checkIfAllCarsLocked(p);
      });
    }

    #endregion

    public void initPages() {
      // carousel elements need to be active in the beginning
      grid.SetActive(true);
      // Copies the carousel spacing, scales, wrap-around and page size from the config, so the
      // page maths below uses the configured itemsPerPage.
      foreach (var cfg in F.opt(gameConfig as FKRsGameConfig)) {
        carousel.SpaceBetweenSelectedAndAdjacentPages = cfg.carSelectCfg.spaceBetweenSelectedAndAdjacentPages;
        carousel.SpaceBetweenOtherPages = cfg.carSelectCfg.spaceBetweenOtherPages;
        carousel.SelectedPageItemsScale = cfg.carSelectCfg.selectedPageItemsScale;
        carousel.OtherPagesItemsScale = cfg.carSelectCfg.otherPagesItemsScale;
        carousel.AdjacentToSelectedPageItemsScale = cfg.carSelectCfg.adjacentToSelectedPageItemsScale;
        carousel.wrapCarouselAround = cfg.carSelectCfg.wrapCarouselAround;
        itemsPerPage = System.Convert.ToInt32(cfg.carSelectCfg.itemsPerPage);
      }

      lastSku = PrefVal.player.str("lastCarSku|" + world.binding.prefix, defaultValue: "");
      cars = world.getSortedCarsSkinModels();
      // A sku that no car has maps to index 0, the first car.
      var currentLastSkuIndex = skuToIndex(lastSku.read);

      // With no saved car, the index comes from an unlocked car found in the world's current car
      // list. If no car is found, it keeps the value from the lookup above.
      if (lastSku.read.Equals("")) {
        var unlocked = world.currentWorldCarsSkinModels.find(x => x.isUnlocked.value);
        foreach (var car in unlocked) currentLastSkuIndex = skuToIndex(car.prefab.iapData.androidSku);
      }

      // Example: index 5 at 4 per page gives page 1.
      currentPage = indexToPage(currentLastSkuIndex);
      buttonPrefab.gameObject.SetActive(false);

      var newPages = new List<GameObject>();
      buttons = new List<CarButtonLockable>();

      GameObject currentGrid = null;
      // A new page clone starts at every multiple of itemsPerPage. For example, 10 cars at 4 per
      // page give pages at i = 0, 4 and 8 that hold 4, 4 and 2 buttons.
      for (var i = 0; i < cars.Length; i++) {
        if (i % itemsPerPage == 0) {
          currentGrid = Instantiate(grid);
          newPages.Add(currentGrid);
          currentGrid.transform.SetParent(carousel.transform, false);
        }
        var button = Instantiate(buttonPrefab);
        button.transform.SetParent(currentGrid.transform, false);
        button.gameObject.SetActive(true);
        // Copies the loop counter so each click handler keeps its own index and not the final one.
        var index = i;
        button.gameObject.uiClick().subscribe(_ => buttonClicked(index));
        button.gameObject.SetActive(true);
        button.setModel(cars[i]);
        if (world.carsSkinModels[i].isUnlocked.value && this.currentPage == -1) this.currentPage = newPages.Count;
        buttons.Add(button);
      }
      // Hides the template again once cloning is done, so only its clones show in the carousel.
      grid.SetActive(false);

      // Destroys the previous pages before the list is swapped, so a rebuild from OnEnable does
      // not pile up pages.
      foreach (var element in carousel.elements) Destroy(element);
      carousel.elements = newPages;

      var pagesCount = newPages.Count;
      // Pagination gets one block per page only below 11 pages; with 11 or more it is hidden.
      if (pagesCount < 11) {
        if (pagination) {
          pagination.maxActions = (uint) pagesCount;
        }
      } else {
        pagination.gameObject.SetActive(false);
      }

      // Keeps the saved page within the built pages, then jumps to it without animation.
      this.currentPage = Mathf.Clamp(this.currentPage, 0, newPages.Count - 1);
      carousel.setPage(this.currentPage, skipAnimation: true);

      // From here on, OnEnable rebuilds the pages.
      initialized = true;
    }

    /// <summary>
    /// Linear scan by Android SKU. It returns 0 when nothing matches, so an unknown sku selects the
    /// first car.
    /// </summary>
    int skuToIndex(string sku) {
      for (var i = 0; i < cars.Length; i++) {
        if (cars[i].prefab.iapData.androidSku == sku)
          return i;
      }
      return 0;
    }

    int indexToPage(int index) => index / itemsPerPage;

    /// <summary>
    /// A click on a car on the shown page selects it; a click on a car on any other page only
    /// scrolls the carousel there.
    /// </summary>
    void buttonClicked(int index) {
      var page = indexToPage(index);
      if (page == currentPage) {
        carSelected(cars[index], buttons[index]);
      } else {
        carousel.setPage(page);
      }
    }

    void playRandomCar() {
      analytics.report(new AE_UIButtonClick("Random car button"));

      // only those that are unlocked
      var unlockedCars =
        cars
        .Select((m, idx) => F.t(m, idx))
        .Where(t => t._1.isUnlocked.value)
        .ToImmutableArray();
      var maybeT = unlockedCars.random();
      if (maybeT.isEmpty && Log.isWarn) Log.warn($"Can't pick random car in {nameof(CarSelectScreen)}#{nameof(playRandomCar)} - no unlocked cars!");
      foreach (var t in maybeT) {
        var car = t._1;
        var index = t._2;
        var button = buttons[index];
        carousel.setPage(indexToPage(index));

        if (Log.isDebug) Log.rdebug("Set page");
        // Waits for the carousel to stop moving, presses the button down, and then selects the car
        // after the configured delay, so the scroll and the press play out first.
        carousel.movementComplete
          .toFuture()
          .onComplete(_ => {
            if (Log.isDebug) Log.rdebug("Random Car: carousel movement complete");
            button.uiDownScale.pointerDown();
            ASync.WithDelay(playRandomCarButton.carSelectedAnimationDurationSec,
              () => carSelected(car, button));
          });
      }
    }

    /// <summary>
    /// Releases the pressed scale, stores the sku only for an unlocked car, and then emits the car
    /// to carClick subscribers.
    /// </summary>
    void carSelected(CarsSkinModel car, CarButton button) {
      button.uiDownScale.pointerUp();

      if (car.isUnlocked.value) saveLastCar(car.prefab.iapData.androidSku);

      _carClick.push(car);
    }

    public void saveLastCar(string sku) => lastSku.write(sku);

    /// <summary>
    /// A page spans indexes a to a + itemsPerPage - 1, so page 2 at 4 per page covers 8 to 11. The
    /// last page's span can run past cars.Length.
    /// </summary>
    Range indexesForPage(int pageNumber) {
      var a = pageNumber * itemsPerPage;
      return new Range(from: a, to: a + itemsPerPage - 1);
    }

    /// <summary>
    /// The flag turns true as soon as any car on the page is unlocked, and the pop-up then plays
    /// backwards. It plays forward only when every car on the page is locked.
    /// </summary>
    void checkIfAllCarsLocked(int pageNumber) {
      var allCarsLocked = false;

      foreach (var index in indexesForPage(pageNumber)) {
        // Stops at the end of cars, which the last page's span can pass.
        if (index >= cars.Length) {
          break;
        }

        if (cars[index].isUnlocked.value) {
          allCarsLocked = true;
          break;
        }
      }

      if (allCarsLocked)
        DOTween.PlayBackwards(playRandomCarButton.popUpAnimation.id);
      else
        DOTween.PlayForward(playRandomCarButton.popUpAnimation.id);
    }

    protected override void OnEnable() {
      base.OnEnable();
      // initialized stays false until initPages first finishes, so only enables after that rebuild
      // the pages from the current world and the saved car.
      if (initialized) initPages();
    }

    /// <summary>
    /// Inspector group for the random-car button, its pop-up tween, and the pause before the
    /// randomly picked car is selected.
    /// </summary>
    [System.Serializable]
    struct PlayRandomCarButton {
      public Button button;
      public DOTweenAnimation popUpAnimation;
      public float carSelectedAnimationDurationSec;
    }
  }
}
