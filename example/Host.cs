/*
 * Runs the game from a console. Start resets the engine, registers the scenes and queues level 0.
 * Main then prints the screen and passes each typed line to Execute until Application.Quit sets
 * Engine.quit or input ends. Execute turns the first word into a wheel tap, a wait, input text, a
 * word-list search, an ad outcome, the back key or a press of the button with that name, then
 * prints Show. Game time moves only through the Engine.Frame calls made here.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

// The host's part: it loads the first scene, turns typed commands into taps and button presses,
// runs frames and prints the screen as text.
public static class Host
{
    public static void Main()
    {
        Start();
        Console.WriteLine(Show());
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Execute(line);
        }
    }

    public static void Start()
    {
        Engine.Reset();
        Scenes.Register();
        // LoadLevel only queues the level, and the first Frame builds it at its end. Its
        // behaviours therefore get Start and Update only from the second frame on.
        Application.LoadLevel(0);
        for (int f = 0; f < 3; f++)
        {
            Engine.Frame();
        }
    }

    public static void Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        string command = words[0];
        // Only the second word counts, and it is lowercased, so "tap A" looks for the sprite "a".
        // The command keeps its case, so "Tap" falls to the default case and is tried as a button
        // name.
        string value = words.Length > 1 ? words[1].ToLowerInvariant() : null;
        if (value == null && "ok search ads".Split(' ').Contains(command))
        {
            Console.WriteLine(command + " needs a value");
            return;
        }
        switch (command)
        {
            case "tap":
            case "click":
                Tap(command == "click", value);
                break;
            case "wait":
                if (!float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                {
                    Console.WriteLine("wait needs seconds");
                    return;
                }
                // With deltaTime at 1/30, "wait 1" runs about 30 frames. "wait 0" runs none but
                // still prints the screen.
                for (float t = 0; t < seconds; t += Time.deltaTime)
                {
                    Engine.Frame();
                }
                break;
            case "ok":
                UseWordManager.instance.input.text = value;
                Press(command);
                break;
            case "search":
                ReadTextScript list = ReadTextScript.instance;
                list.TestSherch(value);
                Console.WriteLine("window " + list.startInt + ".." + list.endInt + " (" + list.stringList[list.startInt] + " .. " + list.stringList[list.endInt] + "), isFound " + list.isFound);
                break;
            case "ads":
                // Only "none" makes ads unready, and only "skipped" makes the next result Skipped.
                // Any other word means ready and Finished.
                Advertisement.ready = value != "none";
                Advertisement.result = value == "skipped" ? ShowResult.Skipped : ShowResult.Finished;
                break;
            case "back":
                // The key is down for this one frame only, since Frame clears Input at its end.
                Input.keys.Add(KeyCode.Escape);
                Engine.Frame();
                break;
            default:
                Press(command);
                break;
        }
        if (!Engine.quit)
        {
            Console.WriteLine(Show());
        }
    }

    static void Tap(bool mouse, string letter)
    {
        RotatorScript wheel = RotatorScript.instance;
        if (letter != null)
        {
            if (!wheel.gameObject.activeInHierarchy || !wheel.holderArray.Any(h => h.sprite.name == letter))
            {
                Console.WriteLine(letter + " is not on the wheel");
                return;
            }
            // The wait ends once that letter is taken and the collider is on, or after 100000
            // frames, about 55 minutes of game time. The tap is sent either way.
            for (int f = 0; f < 100000 && (Taken()?.sprite.name != letter || !wheel.GetComponent<BoxCollider>().enabled); f++)
            {
                Engine.Frame();
            }
        }
        // In the main scene one pixel is 16/512 = 0.03125 units (orthographic size 8, screen
        // height 512). With the camera at (0,0,-10), a centre at the world origin maps to pixel
        // (160, 256).
        Vector3 point = Camera.main.WorldToScreenPoint(wheel.center.position);
        if (mouse)
        {
            Input.mouseDown = true;
            Input.mousePosition = point;
        }
        else
        {
            Touch touch = new Touch();
            touch.phase = TouchPhase.Began;
            touch.position = new Vector2(point.x, point.y);
            Input.touches.Add(touch);
        }
        Engine.Frame();
    }

    static void Press(string name)
    {
        GameObject shown = Engine.objects.FirstOrDefault(o => o.name == name && o.GetComponent<Button>() != null);
        if (shown == null)
        {
            Console.WriteLine("unknown command: " + name);
        }
        else if (!shown.activeInHierarchy || !shown.GetComponent<Button>().enabled)
        {
            Console.WriteLine(name + " is not shown");
        }
        else
        {
            // Guard logs an exception from the handler instead of ending the host. The two frames
            // let work the click queues, such as a level load applied at the end of a frame,
            // finish before the screen prints.
            Engine.Guard(shown.GetComponent<Button>().onClick);
            Engine.Frame();
            Engine.Frame();
        }
    }

    // The holder that TouchContol would take: the last one within 0.35 of the centre in y.
    static RotatorScript.HolderClass Taken()
    {
        return RotatorScript.instance.holderArray.LastOrDefault(h => Mathf.Abs(Scenes.touch.centerTrans.position.y - h.myGObject.position.y) < 0.35f);
    }

    public static string Show()
    {
        // Only level 1, the main scene, holds the objects read below.
        if (Application.loadedLevel != 1)
        {
            return "loading";
        }
        RotatorScript wheel = RotatorScript.instance;
        ScoreManager score = ScoreManager.instance;
        string screen = "";
        if (wheel.gameObject.activeInHierarchy)
        {
            RotatorScript.HolderClass taken = Taken();
            screen += "wheel: " + string.Join(" ", wheel.holderArray.OrderByDescending(h => h.myGObject.position.y).Select(h => h == taken ? "[" + h.sprite.name + "]" : h.sprite.name)) + "\n";
        }
        screen += "word:  " + string.Join(" ", wheel.wordArray.Select(s => s.sprite == null ? "_" : s.sprite.name)) + (wheel.wordArray.Any(s => s.color.Equals(Color.red)) ? "  (red: not a word)" : "") + "\n";
        screen += "score " + score.scoreText.text + "  best " + score.bestScoreText.text + (wheel.completeButton.enabled ? "  COMPLETE lit" : "") + "\n";
        var used = UseWordManager.instance.gameObject.GetComponentsInChildren<SpriteRenderer>().Where(r => r.gameObject.activeInHierarchy && r.CompareTag("Letter")).GroupBy(r => r.transform.parent);
        // Words are grouped into lines by their y rounded to one decimal. Two words at y -2 and
        // one at -2.6 print as "y -2.0: cat dog | y -2.6: sun".
        screen += "used:  " + string.Join(" | ", used.GroupBy(w => w.Key.position.y.ToString("0.0", CultureInfo.InvariantCulture)).Select(l => "y " + l.Key + ": " + string.Join(" ", l.Select(w => string.Concat(w.Select(r => r.sprite.name)))))) + "\n";
        if (UIManager.instance.saveMePannel.activeInHierarchy)
        {
            screen += "SAVE ME? watch an ad to go on\n";
        }
        if (RateUsScript.instance.rateUsPannel.activeInHierarchy)
        {
            screen += "RATE US?\n";
        }
        if (score.scoreTextAtGameOver.gameObject.activeInHierarchy)
        {
            screen += "GAME OVER  score " + score.scoreTextAtGameOver.text + "  best " + score.bestScoreTextAtGameOver.text + "\n";
        }
        Image shot = UIManager.instance.screenShotImg;
        if (shot.gameObject.activeInHierarchy)
        {
            screen += "screenshot shown: " + shot.sprite.rect.width + "x" + shot.sprite.rect.height + "\n";
        }
        return screen + "buttons: " + string.Join(" ", Engine.objects.Where(o => o.activeInHierarchy && o.GetComponent<Button>() != null && o.GetComponent<Button>().enabled).Select(o => o.name));
    }
}
