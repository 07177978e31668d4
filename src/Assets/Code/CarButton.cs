using game_general.Utils.Behaviours;
using com.beltelor.CalroRa.Extensions;
using UnityEngine;

namespace Assets.Code {
  public class CarButton : MonoBehaviour {
    public BaseCar car { get; private set; }

    /// <summary>
    /// Gives the pressed look.
    /// </summary>
    public UIDownScale uiDownScale => gameObject.EnsureComponent<UIDownScale>();

    public void setCar(BaseCar car) { this.car = car; }
  }
}
