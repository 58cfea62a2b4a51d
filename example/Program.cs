// The start: does Unity's part for the game's scripts. It builds in code each scene that they load
// by name, from empty placeholder objects, then plays them from commands typed one a line.
using System;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Host
{
    public static void Main()
    {
        // Start must run before any command, because Do looks up objects in the scene that Start's
        // first load builds.
        Start();
        string line;
        // The loop ends on a quit or at end of input, whichever comes first. Each command's reply
        // is written as is, and most commands reply with an empty string.
        while (!Application.quit && (line = Console.ReadLine()) != null)
            Console.Write(Do(line));
        if (Application.quit)
            Console.WriteLine("The game quits.");
    }

    public static void Start()
    {
        Engine.build = Build;
        Engine.Load("begin");
    }

    // Runs one command; each but move and look ends with one frame.
    public static string Do(string line)
    {
        // Runs of spaces are skipped. A blank line therefore gives no words, FirstOrDefault yields
        // null, and the default reply answers it.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Only an object active in the hierarchy can be a target, so a button under a hidden panel
        // is not found and its click falls through to the default reply. The length check stops
        // one-word commands from indexing past the array.
        GameObject target = Engine.objects.Find(o => words.Length > 1 && o.name == words[1] && o.activeInHierarchy);
        switch (words.FirstOrDefault())
        {
            case "click" when target?.GetComponent<UIButton>() != null:
                target.GetComponent<UIButton>().Press();
                break;
            case "key" when words[1] == "escape":
                Input.held.Add(KeyCode.Escape);
                break;
            case "move":
                // The direction stays held until another move, and no frame runs here, so it acts
                // only as later commands advance time. "move 0 0" lets it go.
                EasyJoystick.held = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
                return "";
            // "frames 15", for example, runs fourteen steps in the loop and the fifteenth below.
            // "frames 1" or "frames 0" still runs one.
            case "frames":
                // The last of the N frames runs below.
                for (int i = 1; i < int.Parse(words[1]); i++)
                    Engine.Frame(1 / 60f);
                break;
            case "touch" when target?.GetComponent<Collider2D>() != null:
                // The player is found by name even when inactive, and the pair is added to the
                // contacts before the frame below runs.
                Engine.contacts.Add((Engine.objects.Find(o => o.name == "player"), target.GetComponent<Collider2D>()));
                break;
            case "look":
                return Look();
            default:
                return "Nothing here answers: " + line + "\n";
        }
        Engine.Frame(1 / 60f);
        Input.held.Clear();
        // A scene asked for during the frame loads and plays its first frame before the screen shows.
        while (Application.levelToLoad != null)
            Engine.Frame(1 / 60f);
        return "";
    }

    // The scene's name, then each active object that shows something, with what it shows.
    public static string Look()
    {
        var screen = new StringBuilder(Application.loadedLevelName + "\n");
        // This skips an object whose only component is its Transform. It also skips inactive
        // objects and objects under inactive parents.
        foreach (var o in Engine.objects.Where(o => o.activeInHierarchy && o.components.Count > 1))
            screen.AppendLine(o.name + string.Concat(o.components.Select(Show)));
        return screen.ToString();
    }

    static string Show(Component component)
    {
        // Cases are tried in order. A component of none of these types adds nothing, and so does a
        // sprite, tween or sound that is not yet named or played.
        switch (component)
        {
            case UILabel label:
                return " \"" + label.text + "\"";
            case UISprite sprite when sprite.spriteName != null:
                return " sprite " + sprite.spriteName;
            case UIButton button:
                return button.enabled ? " on" : " off";
            case UITweener tween when tween.forward != null:
                return tween.forward == true ? " played forward" : " played back";
            case AudioSource audio when audio.played:
                return " sound played";
            // A Transform at the origin and unturned shows nothing. At (2.5, -4) with angle 70 it
            // reads " at (2.5, -4) angle 70", because the 0.## and 0.# formats drop trailing
            // zeros.
            case Transform t when !t.position.Equals(new Vector3()) || t.eulerAngles.z != 0:
                return $" at ({t.position.x:0.##}, {t.position.y:0.##}) angle {t.eulerAngles.z:0.#}";
            default:
                return "";
        }
    }

    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        var o = new GameObject(name);
        if (parent != null)
            o.transform.SetParent(parent);
        // Parenting comes before SetActive, so a hidden panel is built in place. Buttons made
        // under it later stay inactive in the hierarchy until the panel is switched on.
        o.SetActive(active);
        return o;
    }

    static UIButton Button(string name, Action onClick, Transform parent = null)
    {
        var button = Make(name, parent).AddComponent<UIButton>();
        button.onClick = onClick;
        return button;
    }

    static void Build(string scene)
    {
        if (scene == "begin")
        {
            // Both panels start off. Back, yes and no are made as their children below, so none of
            // them can be clicked until its panel is shown.
            var ui = Make("title").AddComponent<BeginUIcontroller>();
            ui.guide = Make("guide panel", null, false);
            ui.guide.AddComponent<TweenPosition>();
            ui.exitWindows = Make("exit prompt", null, false);
            ui.exitWindows.AddComponent<TweenScale>();
            var hint = Make("click");
            hint.AddComponent<UISprite>().spriteName = "click0";
            hint.AddComponent<PictureAnimation>();
            Button("start", ui.OnClickToBeginGame);
            Button("guide", ui.OnClickToGuide);
            Button("exit", ui.OnClickToExitGame);
            Button("back", ui.OnClickToBack, ui.guide.transform);
            Button("yes", ui.Yes, ui.exitWindows.transform);
            Button("no", ui.No, ui.exitWindows.transform);
        }
        else if (scene == "chosemap")
        {
            var map = Make("picker").AddComponent<MapController>();
            Button("up", map.OnClickUP);
            Button("left", map.OnClickLEFT);
            Button("right", map.OnClickRIGHT);
            map.maps = new GameObject[4];
            for (int i = 0; i < map.maps.Length; i++)
            {
                map.maps[i] = Make("maps" + i, null, false);
                var tween = map.maps[i].AddComponent<TweenPosition>();
                // The lambda captures tween, which is declared inside the loop, so each back
                // button plays its own panel. Capturing i instead would give every button i's
                // final value, 4.
                Button("back" + i, () => map.OnClickBACK(tween), map.maps[i].transform);
            }
            // In map-then-level order, as Refrush reads them.
            map.parts = new Part[27];
            for (int i = 0; i < map.parts.Length; i++)
            {
                // The handler needs the Part, which can only be added once the button's object
                // exists, so it is assigned after the Part. Index 13, for example, becomes map 1,
                // part 4.
                var button = Button("level" + i, null);
                var part = map.parts[i] = button.gameObject.AddComponent<Part>();
                part.map = i / 9;
                part.part = i % 9;
                button.onClick = () => map.OnClickToBegin(part);
                // The icon's sprite starts with no name, so Look shows nothing for it until a name
                // is set.
                Make("level" + i + " icon", button.transform).AddComponent<UISprite>();
            }
        }
        else
        {
            // Every level "map{m}_{p}" has this one placeholder layout.
            var game = Make("level ui").AddComponent<GameUIController>();
            game.nowPart = Make("level").AddComponent<UILabel>();
            game.bestTime = Make("best time").AddComponent<UILabel>();
            game.nowTime = Make("time").AddComponent<UILabel>();
            game.begin = Make("begin panel").AddComponent<TweenPosition>();
            Button("begin", game.OnClickToBegin, game.begin.transform);
            var win = Make("win panel", null, false);
            game.win = win.AddComponent<TweenPosition>();
            Button("back", game.OnClickToBack, win.transform);
            Button("restart", game.OnClickToRestart, win.transform);
            Button("next", game.OnClickToNext, win.transform);
            // The joystick starts off, and its Update sends moves only while it is active, so a
            // held direction does nothing until the joystick is switched on.
            game.easyTouch = Make("joystick", null, false);
            game.easyTouch.AddComponent<EasyJoystick>();

            var player = Make("player");
            var controller = player.AddComponent<PlayerController>();
            controller.moveSpeed = 5;
            controller.win = win;
            controller.easyTouch = game.easyTouch;
            player.AddComponent<AudioSource>();
            player.AddComponent<RotationScript>().speed = 70;
            Make("camera").AddComponent<CameraContrpller>().play = player.transform;

            var spawner = Make("spawner").AddComponent<CreateEndPoint>();
            for (int i = 0; i < 21; i++)
                Make("point" + i, spawner.transform).transform.position = new Vector3(i - 10, 8, 0);
            // The endpoint is a prefab that the spawner copies, not an object of the scene.
            spawner.endPoint = new GameObject("endpoint") { tag = "endpoint" };
            spawner.endPoint.AddComponent<Collider2D>().isTrigger = true;
            // A new GameObject joins the scene's objects just as Make's objects do, so the prefab
            // is taken out again. Find, Look and touch then reach only the copy placed at a spawn
            // point.
            Engine.objects.Remove(spawner.endPoint);

            string[] things = { "savepoint0", "savepoint1", "wall", "spring", "stop", "continue" };
            for (int i = 0; i < things.Length; i++)
            {
                var thing = Make(things[i]);
                // Trimming the digit gives both savepoints the tag "savepoint", while each other
                // name is its own tag.
                thing.tag = things[i].TrimEnd('0', '1');
                // The things sit three units apart along y = -4: savepoint0 at x = -8, savepoint1
                // at -5, then -2, 1, 4 and 7.
                thing.transform.position = new Vector3(i * 3 - 8, -4, 0);
                thing.AddComponent<Collider2D>().isTrigger = thing.tag != "wall";
            }
            // The player starts inside the first savepoint, so the physics sends its trigger.
            var first = Engine.objects.Find(o => o.name == "savepoint0");
            player.transform.position = first.transform.position;
            Engine.contacts.Add((player, first.GetComponent<Collider2D>()));
        }
    }
}
