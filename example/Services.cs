using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Assets.Code.Configuration;
using Assets.Vendor.CalroRa.Concurrent;
using com.beltelor.CalroRa.Configuration;
using com.beltelor.CalroRa.Data;
using com.beltelor.CalroRa.Logger;
using com.beltelor.LORVARELGame;
using com.beltelor.LORVARELGame.AdNetworks;
using com.beltelor.LORVARELGame.Configuration;
using com.beltelor.LORVARELGame.Services;
using UnityEngine;
using UnityStandIn;

/// <summary>
/// The game's services run on real input: the config classes, the config cache, the ad-network
/// emitter, geocoding against a geocoding service on this machine, and the support code.
/// </summary>
public static class Services {
  public static void run(string geocodingUrl) {
    var json = Resources.Load<TextAsset>("default-config").text;
    var root = Config.parseJson(json).rightValue.fold(default, c => c);
    Console.WriteLine($"Pony config: {new PonyGameConfig(root)}");
    Console.WriteLine($"Advanced config: {new AdvancedGameConfig(root).advancedSettings}");
    var bad = Config.parseJson(json.Replace("\"Car Select\"", "\"Garage\"")).rightValue.fold(default, c => c);
    Console.WriteLine($"A bad config: {bad.tryRead(() => new PonyGameConfig(bad)).leftValue}");

    foreach (var path in LORVARELCache.pathFor(new CfgVer(FKRsGameConfig.version + 100))) {
      var cfg = new ConfigJsonWithSource(new ConfigJsonWithSource.Urls(new Uri("http://127.0.0.1/config"), new Uri("http://127.0.0.1/report")), json);
      LORVARELCache.store(path, cfg, Log.@default);
      Console.WriteLine($"Cache read back: {LORVARELCache.read(path, Log.@default).map(c => c.json == json)}");
      System.IO.File.WriteAllText(path, "not base64!");
      Console.WriteLine($"Corrupt cache read: {LORVARELCache.read(path, Log.@default)}; file erased: {!System.IO.File.Exists(path)}");
    }

    var emitter = AdNetworkEmitter.apply(AdNetworkEmitter.Type.Interstitial, root.getSubConfig("ads.interstitial"));
    var order = emitter.startIndex.GetEnumerator(emitter);
    Console.WriteLine("Interstitial networks: " + string.Join(", ", Enumerable.Range(0, 7).Select(_ => { order.MoveNext(); return order.Current.name(); })));

    // With no URL given, a geocoding service on 127.0.0.1 answers for the caller's address; other paths are not found.
    using (var server = geocodingUrl == null ? serve(r => (r.Url.AbsolutePath == "/" ? 200 : 404,
      $"\"{r.RemoteEndPoint.Address}\",\"US\",\"California\",\"Beverly Hills\",\"34.09\",\"-118.41\",\"90210\""), out geocodingUrl) : null) {
      foreach (var url in new[] { geocodingUrl, geocodingUrl + "missing" }) {
        var f = Geocoder.geocode(url, Duration.fromSeconds(5));
        while (!f.isCompleted) { Engine.frame(0.1f); Thread.Sleep(10); }
        Console.WriteLine($"Geocoded {url}: {f.value}");
      }
    }
    Console.WriteLine($"Geocoding answer without an IP: {Geocoder.parseResponse(geocodingUrl, "\"unknown\",\"US\"")}");

    Console.WriteLine($"Answer from another thread: {new SyncOtherThreadOp<int>(new OnThread()).execute()}");
    Console.WriteLine($"Tuples: {new Tpl<int>(1)} < {new Tpl<int>(2)} is {new Tpl<int>(1) < new Tpl<int>(2)}, {new Tpl<int>(1).add("a")}");
    BatchSupport.init(new BatchCfg("android-key", "ios-key", BatchCfg.SetupCallbacks.empty)).redeemCode("CODE-1");
  }

  class OnThread : OtherThreadExecutor<int> {
    public void execute(Action<int> onSuccess, Action<Exception> onError) =>
      new Thread(() => onSuccess(Thread.CurrentThread.ManagedThreadId)).Start();
  }

  /// <summary>
  /// An HTTP server on a free 127.0.0.1 port. answer gives each request's status and body, or null
  /// to leave it unanswered.
  /// </summary>
  public static HttpListener serve(Func<HttpListenerRequest, (int status, string body)?> answer, out string url) {
    var probe = new TcpListener(IPAddress.Loopback, 0);
    probe.Start();
    url = $"http://127.0.0.1:{((IPEndPoint) probe.LocalEndpoint).Port}/";
    probe.Stop();
    var server = new HttpListener();
    server.Prefixes.Add(url);
    server.Start();
    new Thread(() => {
      try {
        for (;;) {
          var c = server.GetContext();
          var a = answer(c.Request);
          if (a == null) continue;
          c.Response.StatusCode = a.Value.status;
          c.Response.OutputStream.Write(Encoding.UTF8.GetBytes(a.Value.body));
          c.Response.Close();
        }
      } catch (Exception) { }
    }) { IsBackground = true }.Start();
    return server;
  }
}
