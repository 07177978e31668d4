// Namespaces of the library that only using lines name.
namespace com.beltelor.CalroRa.Data.str { }
namespace com.beltelor.CalroRa.Data.bindings { }
namespace com.beltelor.CalroRa.Data.Analytics { }
namespace com.beltelor.CalroRa.Utilities { }
namespace com.beltelor.CalroRa.Network { }
namespace com.beltelor.CalroRa.Audio { }
namespace com.beltelor.CalroRa.GenericEventStream { }
namespace com.beltelor.CalroRa.Debugging { }
namespace com.beltelor.CalroRa.Functions { }
namespace com.beltelor.CalroRa.Android.Notifications { }
namespace com.beltelor.CalroRa.Android.Notifications.JSONBindings { }
namespace com.beltelor.CalroRa.Android.Bindings.Firebase.Messaging.JSON { }
namespace Assets.Vendor.CalroRa.Audio.Provider { }
