// Example host: builds the scene in code, as Unity would, and plays a 0.1 s frame per input line.
using System;
using System.Linq;
using UnityEngine;
using Valve.VR;

public class Example
{
    public SteamVR_Action_Boolean fire = new(), click = new();
    public CoconutLauncher launcher;

    public static void Main(string[] args)
    {
        // Any argument equal to cutscene builds the cutscene scene instead of the game.
        Example game = new(args.Contains("cutscene"));
        // Each input line is one frame, and each frame prints the scene it leaves behind, until
        // input ends.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine(game.Frame(line));
        }
    }

    public Example(bool cutscene)
    {
        Engine.Load();
        Material[] skies = new[] { "day", "dusk", "night", "dawn" }.Select(n => new Material { name = n }).ToArray();
        RenderSettings.skybox = skies[0];
        if (cutscene)
        {
            // The cutscene scene holds only the CutScript, with the four skies and the click
            // button, so launcher stays null and Frame has to test it with ?. before reading the
            // slingshot.
            Fill(Add<CutScript>("cutscene"), "mat", skies).click = click;
            return;
        }
        SkyChange sky = Fill(Add<SkyChange>("sky"), "mat", skies);
        // Objects makes light1..light4 with only light1 active.
        Fill(sky, "light", Objects("light", 4, 1));
        sky.click = click;

        launcher = Add<CoconutLauncher>("launcher");
        launcher.fire = fire;
        launcher.speed = 500;
        launcher.rateOfFire = 0.25f;
        // All seven targets start hidden and only text1 shows.
        GameObject[] targets = Objects("target", 7, 0), texts = Objects("text", 3, 1);
        Fill(launcher, "target", targets);
        Fill(launcher, "coconut", Objects("coconut", 7, 7));
        launcher.oldText = texts[0];
        launcher.midText = texts[1];
        launcher.newText = texts[2];
        launcher.basket = new("basket");
        launcher.slingshot = new("slingshot", typeof(SlingshotStrings), typeof(LineRenderer));
        launcher.slingshot.SetActive(false);
        GameObject pouch = launcher.pointForInst = new("pouch");
        pouch.transform.position = new(0, 1, 0);
        // With x = -sin 15° and w = cos 15°, the Quaternion operator turns (0, 0, 1) into (0, 0.5,
        // 0.87), so this is the pouch's forward.
        pouch.transform.rotation = new(-0.2588f, 0, 0, 0.9659f); // 30 degrees up
        // The prefab is kept out of Engine.objects, so only its Instantiate copies are stepped and
        // printed.
        launcher.projectile = Prefab("coconut", typeof(Rigidbody), typeof(BreakImpact));
        BreakImpact impact = launcher.projectile.GetComponent<BreakImpact>();
        impact.broken = Prefab("broken");
        impact.splash = Prefab("splash", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        foreach (int i in Enumerable.Range(0, 7))
        {
            Trigger spot = Add<Trigger>("spot" + (i + 1));
            spot.colliderTag = "Coconut";
            spot.triggerAction = new();
            // The foreach variable i is a fresh copy on each pass, so spot n raises targets[n -
            // 1]; for example, "enter 3 Coconut" can show target3.
            spot.triggerAction.AddListener(() => targets[i].SetActive(true));
        }

        SlingshotStrings strings = launcher.slingshot.GetComponent<SlingshotStrings>();
        strings.GetComponent<LineRenderer>().positionCount = 3;
        // The outer ends stay fixed, while center is the pouch's own Transform object, so a pull
        // that moves the pouch moves the middle string point too.
        strings.left = new() { position = new(-0.1f, 1, 0) };
        strings.right = new() { position = new(0.1f, 1, 0) };
        strings.center = pouch.transform;
    }

    public string Frame(string line)
    {
        // Split() with no arguments splits on whitespace, and an empty line gives one empty word,
        // which matches no command.
        string[] words = line.Split();
        fire.Set(words.Contains("fire"));
        // The buttons are set before the step so the frame's scripts read this line's state, and a
        // word repeated on consecutive lines counts as a new press only on the first of them.
        click.Set(words.Contains("click"));
        for (int i = 0; i < words.Length; i++)
        {
            if (words[i] == "enter")
            {
                // "enter n Tag" reads the next two words: it makes an out-of-scene object named
                // and tagged Tag and hands its Collider to spot n's OnTriggerEnter.
                GameObject thing = Prefab(words[i + 2], typeof(Collider));
                thing.tag = thing.name;
                Engine.objects.Find(o => o.name == "spot" + words[i + 1]).SendMessage("OnTriggerEnter", thing.GetComponent<Collider>());
            }
            if (words[i] == "hit")
            {
                // The list is copied first because a handler that makes objects adds to
                // Engine.objects while it is being enumerated; each "hit" word hits every object
                // carrying BreakImpact once, inactive ones included.
                foreach (GameObject fired in Engine.objects.Where(o => o.GetComponent<BreakImpact>() != null).ToList())
                {
                    fired.SendMessage("OnCollisionEnter", new Collision());
                }
            }
            if (words[i] == "pull")
            {
                launcher.pointForInst.transform.position.z = float.Parse(words[i + 1]);
            }
        }
        Engine.Step(0.1f);

        // An example is "0.1 day sky light1 …": the time with one decimal, the sky's name, then
        // each active object, with its position added when it is not at the origin.
        string shown = $"{Engine.time:0.0} {RenderSettings.skybox.name}";
        foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            shown += " " + o.name + (o.transform.position.magnitude > 0 ? o.transform.position : "");
        }
        if (launcher?.slingshot.activeInHierarchy == true)
        {
            shown += " strings" + string.Concat(launcher.slingshot.GetComponent<LineRenderer>().positions);
        }
        return shown;
    }

    static T Add<T>(string name) => new GameObject(name, typeof(T)).GetComponent<T>();

    // A prefab stays out of the scene until Instantiate copies it.
    static GameObject Prefab(string name, params Type[] types)
    {
        GameObject prefab = new(name, types);
        Engine.objects.Remove(prefab);
        return prefab;
    }

    // Numbered objects, the first ones active.
    static GameObject[] Objects(string name, int count, int active)
    {
        GameObject[] made = Enumerable.Range(1, count).Select(i => new GameObject(name + i)).ToArray();
        // Everything from index active onward is hidden, so active 0 hides all and active equal to
        // count hides none.
        Array.ForEach(made[active..], o => o.SetActive(false));
        return made;
    }

    // Sets numbered fields such as target1..target7, as Unity's inspector does.
    static T Fill<T>(T script, string field, object[] values)
    {
        for (int i = 0; i < values.Length; i++)
        {
            // Numbering starts at 1, so values[0] goes to field1, and only public fields of T are
            // found.
            typeof(T).GetField(field + (i + 1)).SetValue(script, values[i]);
        }
        return script;
    }
}
