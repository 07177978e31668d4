using System;

namespace com.beltelor.LORVARELGame.Purchases {
  /// <summary>
  /// An in-app purchase: its store sku and its listing in the default language.
  /// </summary>
  [Serializable]
  public class IAP {
    public string androidSku;
    public Listing defaultLanguageListing;

    [Serializable]
    public class Listing {
      public string title;
    }
  }
}
