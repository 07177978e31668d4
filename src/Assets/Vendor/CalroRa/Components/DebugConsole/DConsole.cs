/*
 * Keeps a table of debug commands that is rebuilt on each show: show empties it and raises onShow,
 * whose listeners take a Registrar for their prefix and add actions under "prefix/name"; run then
 * looks up that full key, so commands exist only after a show.
 */
using System.Collections.Generic;

namespace com.beltelor.CalroRa.Components.DebugConsole {
  // The debug console: each show asks the onShow listeners to register their commands afresh.
  public class DConsole {
    public static readonly DConsole instance = new DConsole();

    public event Act<DConsole> onShow;
    readonly Dictionary<string, System.Action> commands = new Dictionary<string, System.Action>();

    public void show() {
      // Clearing first drops commands from listeners that have since left onShow.
      commands.Clear();
      onShow?.Invoke(this);
    }

    // Runs the command registered as "prefix/name".
    public bool run(string name) {
      if (!commands.TryGetValue(name, out var action)) return false;
      action();
      return true;
    }

    public Registrar registrarFor(string prefix) => new Registrar(this, prefix);

    public class Registrar {
      readonly DConsole console;
      readonly string prefix;

      public Registrar(DConsole console, string prefix) {
        this.console = console;
        this.prefix = prefix;
      }

      /// <summary>
      /// A repeated name replaces the earlier action; prefix "car" and name "unlock" give the key
      /// "car/unlock".
      /// </summary>
      public void register(string name, System.Action run) => console.commands[$"{prefix}/{name}"] = run;
    }
  }
}
