using System.Collections.Generic;
using com.beltelor.CalroRa.Functional;
using com.beltelor.CalroRa.Reactive;
using UnityEngine;

namespace Assets.Code.UI {
  /// <summary>
  /// Lays its pages out in a row around the selected page, scaled and spaced by their distance
  /// from it, and scrolls between pages over frames.
  /// </summary>
  public class Carousel : MonoBehaviour {
    public int SpaceBetweenSelectedAndAdjacentPages = 600;
    public int SpaceBetweenOtherPages = 400;
    public float SelectedPageItemsScale = 1;
    public float AdjacentToSelectedPageItemsScale = 0.8f;
    public float OtherPagesItemsScale = 0.6f;
    public bool wrapCarouselAround;
    public float pagesPerSecond = 4;
    public List<GameObject> elements = new List<GameObject>();

    readonly RxRef<int> _page = new RxRef<int>(0);
    /// <summary>
    /// The zero-based page scrolled to, set as soon as a scroll starts.
    /// </summary>
    public IRxVal<int> page => _page;
    readonly Subject<Unit> _movementComplete = new Subject<Unit>();
    /// <summary>
    /// Fires when a scroll ends, including a scroll to the page already shown.
    /// </summary>
    public IObservable<Unit> movementComplete => _movementComplete;
    float shownPage;
    bool moving;

    public void setPage(int page, bool skipAnimation = false) {
      _page.value = page;
      moving = true;
      if (skipAnimation) {
        shownPage = page;
        finishMove();
      }
    }

    public void nextPage() {
      if (page.value + 1 < elements.Count) setPage(page.value + 1);
      else if (wrapCarouselAround) setPage(0);
    }

    public void prevPage() {
      if (page.value > 0) setPage(page.value - 1);
      else if (wrapCarouselAround) setPage(elements.Count - 1);
    }

    void Update() {
      if (!moving) return;
      var step = pagesPerSecond * Time.deltaTime;
      var left = page.value - shownPage;
      shownPage = Mathf.Abs(left) <= step ? page.value : shownPage + (left > 0 ? step : -step);
      if (shownPage == page.value) finishMove();
      else layout();
    }

    void finishMove() {
      layout();
      moving = false;
      _movementComplete.push(F.unit);
    }

    void layout() {
      for (var i = 0; i < elements.Count; i++) {
        var d = i - shownPage;
        var ad = Mathf.Abs(d);
        var x = Mathf.Min(ad, 1) * SpaceBetweenSelectedAndAdjacentPages + Mathf.Max(ad - 1, 0) * SpaceBetweenOtherPages;
        var scale = ad <= 1
          ? Mathf.Lerp(SelectedPageItemsScale, AdjacentToSelectedPageItemsScale, ad)
          : Mathf.Lerp(AdjacentToSelectedPageItemsScale, OtherPagesItemsScale, ad - 1);
        elements[i].transform.localPosition = new Vector3(d < 0 ? -x : x, 0, 0);
        elements[i].transform.localScale = new Vector3(scale, scale, scale);
      }
    }
  }
}
