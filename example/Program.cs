// The start: it does the Unity player's part and no more. It builds the root objects that the scene
// would hold, then carries out the user's actions from standard input, one a line, running frames
// between them: click NAME, type NAME TEXT, key KEY, wait SECONDS, show.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

static class Program
{
    static void Main()
    {
        GameObject uiRoot = new GameObject("UI Root");
        Child("Camera", uiRoot).AddComponent<Camera>();
        Child("Allproperty", uiRoot);
        GameObject sceneMgr = Child("SceneMgr", uiRoot);
        // The anchors are created before SceneMgr is added, because adding a component to an
        // active object runs its Awake at once.
        foreach (string anchor in Enum.GetNames(typeof(ArchorPos))) Child(anchor, sceneMgr);
        sceneMgr.AddComponent<SceneMgr>();
        new GameObject("AppStart").AddComponent<AppStart>();
        // This first frame runs Start for AppStart and SceneMgr before any input is read.
        Player.Frame();

        string line;
        while (!Player.quit && (line = Console.ReadLine()) != null)
        {
            // Splitting into at most three parts lets the text of type keep its spaces: "type Name
            // hello world" gives type, Name and "hello world".
            string[] words = line.Trim().Split(new[] { ' ' }, 3);
            string arg = words.Length > 1 ? words[1] : "";
            GameObject go = Top(arg);
            KeyCode key;
            float seconds;
            // The checks on go send a click or type on a missing or inactive object to the "no
            // such object" line below.
            if (words[0] == "click" && go)
            {
                UIEventListener listener = go.GetComponent<UIEventListener>();
                if (listener && listener.onClick != null) listener.onClick(go);
            }
            else if (words[0] == "type" && go && go.GetComponent<UIInput>())
                go.GetComponent<UIInput>().value = words.Length > 2 ? words[2] : "";
            else if (words[0] == "key" && Enum.TryParse(arg, out key))
                Player.Press(key);
            else if (words[0] == "wait" && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
            {
                // The frame at the end of the loop body counts too: wait 1 gives Math.Round(1 /
                // 0.02) = 50, so 49 frames run here and one below, which is one simulated second.
                for (int i = 1; i < Math.Round(seconds / Player.deltaTime) && !Player.quit; i++) Player.Frame();
            }
            else if (words[0] == "show")
            {
                foreach (GameObject root in Player.objects.Where(o => o.transform.parent == null).ToArray()) Show(root.transform, 0);
            }
            else if (words[0] == "click" || words[0] == "type")
                Console.WriteLine("no such object: " + arg);
            else if (words[0].Length > 0)
                Console.WriteLine("can't do: " + line);
            // Every line, even an empty or failed one, advances one frame, and a pressed key is
            // seen by GetKeyDown only during this frame.
            Player.Frame();
        }
    }

    static GameObject Child(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    // The active object of that name that came last, as the topmost one takes a tap.
    static GameObject Top(string name)
    {
        // Player.objects keeps the order in which objects joined the world, so a later copy of a
        // view wins over an earlier one of the same name.
        return Player.objects.LastOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    static void Show(Transform t, int depth)
    {
        GameObject go = t.gameObject;
        if (!go.activeInHierarchy) return;
        string line = new string(' ', 2 * depth) + go.name;
        // Vector3's text rounds to two decimals, so a position of 0.003,0,0 counts as zero and is
        // left out.
        if (t.localPosition.ToString() != "0,0,0") line += " position=" + t.localPosition;
        if (t.localScale.ToString() != "1,1,1") line += " scale=" + t.localScale;
        if (go.GetComponent<UILabel>()) line += " text=\"" + go.GetComponent<UILabel>().text + "\"";
        if (go.GetComponent<UIInput>()) line += " value=\"" + go.GetComponent<UIInput>().value + "\"";
        if (go.GetComponent<UISlider>()) line += " value=" + go.GetComponent<UISlider>().value.ToString("0.###", CultureInfo.InvariantCulture);
        Console.WriteLine(line);
        foreach (Transform child in t) Show(child, depth + 1);
    }
}
