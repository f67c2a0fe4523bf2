// The example host: it does the Unity player's part (frames, touches, the screen as text).
using System;
using System.Globalization;
using System.Text;
using FairyGUI;
using UnityEngine;

public static class HostProgram
{
    /// <summary>
    /// One simulated frame is 1/30 s; Run turns every duration into whole ticks of this step.
    /// </summary>
    const float Frame = 1f / 30f;
    const string Help = "commands: wait SECONDS | click PATH | swipe X1 Y1 X2 Y2 | show [PATH] | quit";

    /// <summary>
    /// Adding the Main component and running one frame lets the scene build its UI before the first
    /// command is read. Reading stops at end of input or on "quit". An exception from a command,
    /// such as a bad number from Num, is printed and the loop goes on.
    /// </summary>
    public static int Main(string[] args)
    {
        var go = new GameObject("Main");
        go.AddComponent<global::Main>();
        Run(Frame);
        Console.WriteLine(Help);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0)
                continue;
            if (a[0] == "quit")
                break;
            try
            {
                Command(a);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
        // Quitting destroys the scene's objects, as the player does.
        UnityEngine.Object.Destroy(go);
        return 0;
    }

    static void Command(string[] a)
    {
        // Each command is matched by its word and its argument count; a mismatch such as "click"
        // with no path prints the help line.
        if (a[0] == "wait" && a.Length == 2)
            Run(Num(a[1]));
        else if (a[0] == "click" && a.Length == 2)
        {
            GObject target = Find(a[1]);
            if (target == null)
                Console.WriteLine("not found: " + a[1]);
            else if (!Tappable(target))
                Console.WriteLine("cannot tap (hidden or untouchable): " + a[1]);
            else
            {
                // One frame runs after the click so that work the handlers leave to the next frame
                // is done before the next command is read.
                target.FireClick();
                Run(Frame);
            }
        }
        else if (a[0] == "swipe" && a.Length == 5)
            Swipe(new Vector2(Num(a[1]), Num(a[2])), new Vector2(Num(a[3]), Num(a[4])));
        else if (a[0] == "show" && a.Length <= 2)
        {
            // With no path the dump starts at GRoot.
            GObject root = a.Length == 2 ? Find(a[1]) : GRoot.inst;
            var text = new StringBuilder();
            if (root == null)
                text.AppendLine("not found: " + a[1]);
            else
                Show(root, "", text);
            Console.Write(text);
        }
        else
            Console.WriteLine(Help);
    }

    static float Num(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static void Run(float seconds)
    {
        // Seconds are rounded to frames, with at least one tick: wait 0.1 gives 3 ticks, wait 1
        // gives 30, and wait 0 still gives 1.
        for (int i = 0, n = Math.Max(1, (int)Math.Round(seconds / Frame)); i < n; i++)
            MonoBehaviour.Tick(Frame);
    }

    // A touch goes down, moves in steps of about 20 px, one frame each, and lifts.
    static void Swipe(Vector2 from, Vector2 to)
    {
        Stage.inst.TouchBegin(from.x, from.y);
        Run(Frame);
        // Moves are the distance over 20 px, truncated, with at least 2: a 100 px swipe makes 5
        // moves of 20 px, and a 30 px swipe makes 2 moves of 15 px.
        int steps = Math.Max(2, (int)((to - from).magnitude / 20f));
        for (int i = 1; i <= steps; i++)
        {
            // The fraction starts at 1/steps and ends at 1, so the last move lands exactly on the
            // point where the touch lifts.
            Vector2 p = from + (to - from) * ((float)i / steps);
            Stage.inst.TouchMove(p.x, p.y);
            Run(Frame);
        }
        Stage.inst.TouchEnd(to.x, to.y);
        Run(Frame);
    }

    /// <summary>
    /// Segments are split on '/' with empty ones dropped, so "" or "/" return GRoot. Each segment
    /// takes the first child whose Name matches. A node that is not a GComponent partway along the
    /// path ends the search with null.
    /// </summary>
    static GObject Find(string path)
    {
        GObject node = GRoot.inst;
        foreach (string name in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
        {
            node = node is GComponent com ? Array.Find(com.GetChildren(), c => Name(c) == name) : null;
            if (node == null)
                return null;
        }
        return node;
    }

    // A tap reaches a node only when it and every parent are visible and touchable.
    static bool Tappable(GObject o)
    {
        // Walks from the node up to the root, and the first hidden or untouchable node stops it.
        for (; o != null; o = o.parent)
            if (!o.visible || !o.touchable)
                return false;
        return true;
    }

    // An unnamed node (a scene or window root) goes by its class.
    static string Name(GObject o)
    {
        return string.IsNullOrEmpty(o.name) ? o.GetType().Name : o.name;
    }

    /// <summary>
    /// Writes one line per node: name, type, stage position and size, then details by type and the
    /// controllers' selected pages. It recurses only into visible children, so hidden subtrees are
    /// left out, and adds two spaces of indent per level.
    /// </summary>
    static void Show(GObject o, string indent, StringBuilder text)
    {
        text.Append(indent).Append(Name(o)).Append(" (").Append(o.GetType().Name).Append(") ")
            .Append(FormattableString.Invariant($"{o.displayObject.xy.x:0},{o.displayObject.xy.y:0} {o.width:0}x{o.height:0}"));
        if (o is GTextField field)
            text.Append(" text=\"").Append(field.text).Append('"');
        if (o is GButton button && !string.IsNullOrEmpty(button.title))
            text.Append(" title=\"").Append(button.title).Append('"');
        if (o is GLoader loader)
            text.Append(" url=").Append(loader.url);
        // A playing clip shows its current frame; a stopped one shows only "stopped".
        if (o is GMovieClip clip)
            text.Append(clip.playing ? " frame=" + clip.frame : " stopped");
        if (o is GProgressBar bar)
            text.Append(FormattableString.Invariant($" value={bar.value:0.#}/{bar.max:0.#}"));
        if (o is GComponent com)
        {
            foreach (Controller c in com.Controllers)
                text.Append(' ').Append(c.name).Append('=').Append(c.selectedPage);
        }
        text.AppendLine();
        if (o is GComponent parent)
        {
            foreach (GObject child in parent.GetChildren())
            {
                if (child.visible)
                    Show(child, indent + "  ", text);
            }
        }
    }
}
