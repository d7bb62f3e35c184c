/*
 * Runs the game from standard input. Main builds both levels through Engine.Start. Each typed line
 * becomes a Command that either clicks a named button or holds keys for a number of frames, and
 * each answer is a one-line Status report. BuildMenu and BuildLevel are the builders the engine's
 * loop calls when it loads level 0 or 1. They make objects through Make and Box and wire Button
 * handlers that Command later invokes. Status finds objects by the names BuildLevel gives them and
 * finds the speech bubble by its child index, so renaming or reordering there changes the report.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button on screen; a click calls the handler that the level wired to it.
/// </summary>
public class Button : MonoBehaviour
{
    /// <summary>
    /// Command invokes this without a null check, so every button needs a handler, as AddButton
    /// gives it.
    /// </summary>
    public Action m_onClick;
}

/// <summary>
/// Starts the game: hands the engine's loop the menu and the level, loads the menu, then plays them
/// from lines typed on standard input.
/// </summary>
public class Program
{
    static void Main()
    {
        Begin();
        string line;
        // Stops at end of input or once a command sets the quit flag; the flag is checked before
        // reading, so no line is consumed after quitting.
        while (!Engine.m_quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Command(line));
        }
    }

    public static void Begin()
    {
        Engine.Start(BuildMenu, BuildLevel);
    }

    // "SECONDS [KEY...]" holds the keys for that long; "click NAME" presses a button. Returns the status.
    public static string Command(string a_line)
    {
        // Runs of spaces collapse, so "0.5  right" gives two words; an empty line gives none and
        // falls through to the usage message.
        string[] words = a_line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float seconds;
        if (words.Length == 2 && words[0] == "click")
        {
            GameObject button = GameObject.Find(words[1]);
            if (button == null || button.GetComponent<Button>() == null)
            {
                Console.WriteLine("No button " + words[1]);
                return Status();
            }
            // The click lands in the next frame.
            Input.Hold(0.0f, 0.0f);
            // The handler runs at once, outside any frame; the one frame after it loads any level
            // the handler asked for, since Engine.Frame loads a pending level first.
            button.GetComponent<Button>().m_onClick();
            Engine.Frame();
        }
        else if (words.Length > 0 && float.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
        {
            // The parsed number stays in the list but matches no key name. Opposite keys cancel:
            // "0.5 left right up" gives horizontal 0 and vertical 1.
            List<string> keys = new List<string>(words);
            float horizontal = (keys.Contains("right") ? 1.0f : 0.0f) - (keys.Contains("left") ? 1.0f : 0.0f);
            float vertical = (keys.Contains("up") ? 1.0f : 0.0f) - (keys.Contains("down") ? 1.0f : 0.0f);
            string[] names = { "space", "shift", "escape" };
            KeyCode[] codes = { KeyCode.Space, KeyCode.LeftShift, KeyCode.Escape };
            List<KeyCode> held = new List<KeyCode>();
            for (int i = 0; i < names.Length; ++i)
            {
                if (keys.Contains(names[i]))
                {
                    held.Add(codes[i]);
                }
            }
            Input.Hold(horizontal, vertical, held.ToArray());
            // Runs round(seconds / deltaTime) frames and stops early if a frame quits. Math.Round
            // rounds halves to even, so 2.5 runs 2 frames, and zero or negative seconds runs none.
            for (int frame = 0; frame < Math.Round(seconds / Time.deltaTime) && !Engine.m_quit; ++frame)
            {
                Engine.Frame();
            }
        }
        else
        {
            Console.WriteLine("Type SECONDS [left|right|up|down|space|shift|escape...] or click NAME");
        }
        return Status();
    }

    static string Status()
    {
        // Invariant culture keeps a dot as the decimal separator whatever the machine's locale.
        string status = string.Format(CultureInfo.InvariantCulture, "time {0:f2} level {1}", Engine.m_time, Application.loadedLevel);
        GameObject player = GameObject.Find("Player");
        if (player == null)
        {
            // Without an active Player, as on the menu, only the time and level are reported.
            return status;
        }
        Vector3 position = player.transform.position;
        // Index 7 is SpeechBubble, the eighth child BuildLevel makes, after Animator, both ground
        // checks, Attack, Particles, LadderSound and Footsteps.
        Transform bubble = player.transform.GetChild(7);
        string speech = "hidden";
        if (bubble.GetComponent<SpriteRenderer>().enabled)
        {
            // A shown bubble reports the animator's last played clip while its Animator is
            // enabled, otherwise the sprite's name.
            speech = bubble.GetComponent<Animator>().enabled ? bubble.GetComponent<Animator>().clip : bubble.GetComponent<SpriteRenderer>().sprite.name;
        }
        // Ladder reads "yes" only when gravity scale is exactly zero. TimeLeft and FadeObject must
        // be active whenever Player is, since Find skips inactive objects and these results are
        // used unchecked. The same skip makes paused "no" while the panel is inactive. Newlines in
        // the timer become spaces so the report stays on one line.
        return status + string.Format(CultureInfo.InvariantCulture, " player ({0:f2}, {1:f2}) ladder {2} {3} paused {4} fade {5:f2} bubble {6}",
                                      position.x, position.y, player.rigidbody2D.gravityScale == 0.0f ? "yes" : "no",
                                      GameObject.Find("TimeLeft").GetComponent<Text>().text.Replace('\n', ' '),
                                      GameObject.Find("PauseMenuPanel") != null ? "yes" : "no",
                                      GameObject.Find("FadeObject").GetComponent<Image>().material.color.a, speech);
    }

    static GameObject Make(string a_name, Transform a_parent, float a_x, float a_y)
    {
        GameObject made = new GameObject(a_name);
        if (a_parent != null)
        {
            made.transform.SetParent(a_parent);
        }
        // This is set after SetParent, so it is relative to the parent: GroundCheckLeft at (-0.4,
        // -0.6) on a player at (0, 0.5) sits at (-0.4, -0.1).
        made.transform.localPosition = new Vector3(a_x, a_y);
        return made;
    }

    static GameObject Box(string a_name, string a_tag, float a_x, float a_y, float a_width, float a_height, bool a_trigger)
    {
        // Boxes are top-level objects centred on (a_x, a_y); a trigger reports overlaps instead of
        // stopping falling bodies.
        GameObject made = Make(a_name, null, a_x, a_y);
        made.tag = a_tag;
        BoxCollider2D box = made.AddComponent<BoxCollider2D>();
        box.size = new Vector2(a_width, a_height);
        box.isTrigger = a_trigger;
        return made;
    }

    static void AddButton(string a_name, Transform a_parent, Action a_onClick)
    {
        // A button under an inactive parent is skipped by Find, so Command cannot click it.
        Make(a_name, a_parent, 0.0f, 0.0f).AddComponent<Button>().m_onClick = a_onClick;
    }

    // Level 0: the menu.
    public static void BuildMenu()
    {
        MainMenu menu = Make("MainMenu", null, 0.0f, 0.0f).AddComponent<MainMenu>();
        AddButton("Play", null, menu.Play);
        AddButton("Quit", null, menu.Quit);
    }

    // Level 1: along the ground, going right, a dead end, a ladder, a broken ladder, the switch, the
    // three ladders it drops and the exit.
    public static void BuildLevel()
    {
        // Ground spans x from -5 to 35 with its top at y 0, on the layer index that NameToLayer
        // gives for "Ground".
        Box("Ground", "Untagged", 15.0f, -0.5f, 40.0f, 1.0f, false).layer = LayerMask.NameToLayer("Ground");

        // Children in the order PlayerMove.Awake reads them, then the speech bubble.
        GameObject player = Box("Player", "Player", 0.0f, 0.5f, 1.0f, 1.0f, false);
        // This body is not kinematic, so Step pulls it down and stops it on solid boxes; the 1 by
        // 1 box at y 0.5 starts resting on the ground's top.
        player.AddComponent<Rigidbody2D>();
        Make("Animator", player.transform, 0.0f, 0.0f).AddComponent<Animator>();
        Make("GroundCheckLeft", player.transform, -0.4f, -0.6f);
        Make("GroundCheckRight", player.transform, 0.4f, -0.6f);
        Make("Attack", player.transform, 0.6f, 0.0f);
        Make("Particles", player.transform, 0.0f, 0.0f).AddComponent<ParticleSystem>();
        Make("LadderSound", player.transform, 0.0f, 0.0f).AddComponent<AudioSource>();
        Make("Footsteps", player.transform, 0.0f, 0.0f).AddComponent<AudioSource>();
        PlayerMove move = player.AddComponent<PlayerMove>();
        GameObject bubble = Make("SpeechBubble", player.transform, 0.0f, 1.5f);
        bubble.AddComponent<Animator>();
        bubble.AddComponent<SpriteRenderer>();
        bubble.AddComponent<BoxCollider2D>().isTrigger = true;
        for (int i = 0; i < 12; ++i)
        {
            Make("Banter" + i, bubble.transform, 0.0f, 0.0f).AddComponent<AudioSource>();
        }
        // The bubble's Animator and SpriteRenderer are the ones Status reads to report the bubble.
        bubble.AddComponent<Banter>().m_eventText.Add(new Sprite("IntroLine"));

        Box("DeadEnd", "DeadEnd", 3.0f, 2.0f, 1.0f, 4.0f, true);
        Box("Ladder", "Untagged", 8.0f, 3.0f, 1.0f, 6.0f, true).AddComponent<Ladder>();
        Box("BrokenLadder", "BrokenLadder", 12.0f, 3.0f, 1.0f, 6.0f, true).AddComponent<Ladder>();
        GameObject lever = Box("Switch", "Switch", 16.0f, 0.5f, 1.0f, 1.0f, true);
        lever.AddComponent<MeshRenderer>();
        lever.AddComponent<LadderTrigger>().m_texture = new Texture[] { new Texture("SwitchOff"), new Texture("SwitchOn") };
        Make("SwitchSound", lever.transform, 0.0f, 0.0f).AddComponent<AudioSource>();
        for (int i = 1; i <= 3; ++i)
        {
            // x = 18 + 2i places the dropped ladders at 20, 22 and 24, all starting at y 10.
            GameObject ladder = Box("LadderDrop" + i, "Untagged", 18.0f + 2.0f * i, 10.0f, 1.0f, 6.0f, true);
            ladder.AddComponent<Ladder>();
            // Kinematic, so Step applies no gravity and no landing; they move only by their
            // velocity.
            ladder.AddComponent<Rigidbody2D>().isKinematic = true;
        }
        Box("Exit", "Exit", 28.0f, 2.0f, 1.0f, 4.0f, true);

        GameObject fade = Make("FadeObject", null, 0.0f, 0.0f);
        fade.AddComponent<Image>();
        fade.AddComponent<Transition>();
        LevelManager manager = Make("LevelManager", null, 0.0f, 0.0f).AddComponent<LevelManager>();
        GameObject panel = Make("PauseMenuPanel", null, 0.0f, 0.0f);
        AddButton("Continue", panel.transform, manager.Continue);
        AddButton("Menu", panel.transform, manager.BackToMenu);
        // The lambda captures this level's PlayerMove, so Pause acts on the player built here.
        AddButton("Pause", null, () => move.SetPaused(true));
        Make("TimeLeft", null, 0.0f, 0.0f).AddComponent<Text>();
        GameObject intro = Make("StartText", null, 0.0f, 0.0f);
        intro.AddComponent<SpriteRenderer>();
        intro.AddComponent<StartText>().m_textSprites.AddRange(new Sprite[] { new Sprite("StartText1"), new Sprite("StartText2") });
        GameObject hint = Make("Hint", null, 0.0f, 0.0f);
        hint.AddComponent<Text>().text = "Arrows move, Space jumps, Shift runs";
        hint.AddComponent<TextFade>();
        GameObject view = Make("Main Camera", null, 0.0f, 0.0f);
        // This overrides the origin that Make set, moving the camera to -10 on z.
        view.transform.localPosition = new Vector3(0.0f, 0.0f, -10.0f);
        view.AddComponent<SimpleFollow>().m_target = player.transform;
        GameObject fire = Make("Fire", null, -3.0f, 0.5f);
        fire.AddComponent<Light>();
        fire.AddComponent<FireFlicker>();
    }
}
