// The host's part: one table of Ocean Defence in one process. It seats the players in the room, turns typed
// commands into clicks and button presses, lets the table show another player's client, and prints what the
// screen shows: after each command, the texts that changed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.UI;

public class Table
{
    const float FrameTime = 0.05f;

    public readonly Scene Scene;
    readonly Dictionary<Player, (GameObject cockpit, bool myTurn)> myClients = new Dictionary<Player, (GameObject, bool)>();
    /// <summary>
    /// The last value printed for each text, which ChangedTexts compares against to print only what
    /// changed.
    /// </summary>
    readonly Dictionary<Text, string> myShownTexts = new Dictionary<Text, string>();

    public GameStateManager Manager => Scene.Manager;

    public Table(IList<string> names, int seed, int addMineNum, int addFloodNum, int leviathPlayer)
    {
        // The loop is reset and Random seeded before the Scene is built, so any random draws the
        // scene makes follow the seed.
        PlayerLoop.Reset();
        UnityEngine.Random.InitState(seed);
        Scene = new Scene(addMineNum, addFloodNum, leviathPlayer);
        // Players are numbered from 1 in the order named, and the first name is the local player
        // whose screen is shown.
        PhotonNetwork.PlayerList = names.Select((name, i) => new Player(i + 1, name)).ToArray();
        PhotonNetwork.LocalPlayer = PhotonNetwork.PlayerList[0];
        // The result is discarded: this records the starting texts, so the first command prints
        // only what it changed.
        ChangedTexts();
    }

    /// <summary>runs one command line and returns what the table prints</summary>
    public string Run(string line)
    {
        // Only the first space splits, so the argument keeps any inner spaces; "as  Bob" gives
        // argument "Bob" after trimming.
        string[] words = line.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        string said;
        switch (words[0])
        {
            case "press": said = Press(argument); break;
            case "click": said = Click(argument); break;
            case "as": said = As(argument); break;
            case "screen": return Screen();
            // A blank line prints nothing and runs no frames.
            case "": return "";
            default: said = "unknown command: " + words[0] + " (press BUTTON, click OBJECT, as NAME, screen)\n"; break;
        }
        // Frames run while anything animates, at most 100 of them (5 seconds of game time at 0.05
        // s each).
        for (int i = 0; i < 100 && PlayerLoop.Animating; i++)
        {
            PlayerLoop.RunFrame(FrameTime);
        }
        foreach (string error in PlayerLoop.Log)
        {
            // Only the first line of each logged error is kept, and the log is cleared so no error
            // is reported twice.
            said += "error: " + error.Split('\n')[0] + "\n";
        }
        PlayerLoop.Log.Clear();
        return said + ChangedTexts();
    }

    string Press(string name)
    {
        List<Button> shown = Shown<Button>().Where(b => b.name == name).ToList();
        if (shown.Count == 0)
        {
            return "no button " + name + " is shown\n";
        }
        // When several shown buttons share the name, the one with the highest PlayerLoop.Order is
        // pressed.
        Button button = shown.OrderBy(b => PlayerLoop.Order(b.gameObject)).Last();
        if (!button.interactable)
        {
            return "button " + name + " is not interactable\n";
        }
        // The press runs inside one frame; a button that is not interactable runs no frame at all.
        PlayerLoop.RunFrame(FrameTime, button.Press);
        return "";
    }

    string Click(string name)
    {
        // Among active objects with that name, the last in scene order is clicked.
        GameObject target = ShownObjects.LastOrDefault(g => g.name == name);
        if (target == null)
        {
            return "no object " + name + " is shown\n";
        }
        // The click goes to the screen point of the object's position, not to the object itself.
        PlayerLoop.Click(Scene.MainCamera.WorldToScreenPoint(target.transform.position), FrameTime);
        return "";
    }

    // the table shows another client: its own cockpit comes back, and it gets the latest state
    string As(string name)
    {
        Player player = PhotonNetwork.PlayerList.FirstOrDefault(p => p.NickName == name);
        if (player == null)
        {
            return "no player " + name + " at this table\n";
        }
        // The current client must be saved before LocalPlayer changes, or its cockpit and turn
        // flag would be stored under the new player.
        myClients[PhotonNetwork.LocalPlayer] = (Manager.myTurnCockpit, Manager.nowMyTurnBool);
        Manager.myTurnCockpit?.SetActive(false);
        PhotonNetwork.LocalPlayer = player;
        // A player shown for the first time gets the default pair: no cockpit and not their turn.
        myClients.TryGetValue(player, out var client);
        Manager.myTurnCockpit = client.cockpit;
        Manager.nowMyTurnBool = client.myTurn;
        if (client.cockpit != null)
        {
            client.cockpit.SetActive(true);
        }
        // The game UI is refreshed only while it is visible.
        if (Scene.GameUI.activeSelf)
        {
            PlayerLoop.RunFrame(FrameTime, Manager.UpdateGameUI);
        }
        return "this screen is " + name + "'s\n";
    }

    string Screen()
    {
        var screen = new StringBuilder();
        foreach (Text text in Shown<Text>())
        {
            screen.Append(TextName(text) + ": " + TextValue(text) + "\n");
        }
        foreach (SpriteRenderer sprite in Shown<SpriteRenderer>())
        {
            Transform piece = sprite.transform;
            // Scale prints with two decimals in the invariant culture; a y rotation below 90
            // prints as up, otherwise down.
            screen.Append(sprite.name + " " + piece.position + " x" + piece.localScale.x.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)
                + (piece.localEulerAngles.y < 90 ? " up" : " down") + "\n");
        }
        return screen.ToString();
    }

    string ChangedTexts()
    {
        var changed = new StringBuilder();
        foreach (Text text in Shown<Text>())
        {
            string value = TextValue(text);
            myShownTexts.TryGetValue(text, out string before);
            if (value != before)
            {
                // a text that gained lines (the log) prints only the new ones
                bool added = !string.IsNullOrEmpty(before) && value.StartsWith(before + " / ");
                changed.Append(TextName(text) + (added ? " += " + value.Substring(before.Length + 3) : ": " + value) + "\n");
                myShownTexts[text] = value;
            }
        }
        return changed.ToString();
    }

    static IEnumerable<GameObject> ShownObjects => PlayerLoop.SceneObjects.Where(g => g.activeInHierarchy);

    static IEnumerable<T> Shown<T>() => ShownObjects.Select(g => g.GetComponent<T>()).Where(c => c != null);

    /// <summary>
    /// A text under a parent is named parent/text, which keeps texts with the same name apart.
    /// </summary>
    static string TextName(Text text) => text.transform.parent == null ? text.name : text.transform.parent.name + "/" + text.name;

    /// <summary>
    /// Lines are joined with " / ", and a style other than Normal is appended; for example,
    /// "Turn\nBob" in BoldAndItalic gives "Turn / Bob [BoldAndItalic]".
    /// </summary>
    static string TextValue(Text text) =>
        text.text.Replace("\n", " / ") + (text.fontStyle == FontStyle.Normal ? "" : " [" + text.fontStyle + "]");
}
