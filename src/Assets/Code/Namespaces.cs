// Namespaces of the game that only using lines name.
namespace Assets.Code.Models.Definitions { }
namespace Assets.Code.Models.Values { }
namespace Assets.Code.Data { }
namespace Assets.Code.FreeItems.Helpers { }
namespace Assets.Code.KidsLandingScreen.Popups { }
namespace Assets.Code.Screens.Forwarded.Store { }
namespace game_general.Utils { }
namespace com.beltelor.LORVARELGame.Filesystem { }
