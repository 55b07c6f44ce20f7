// The engine's part of running the game on the stand-in (stubs/UnityEngine): builds scenes 0-4 (menu, red,
// blue and golden game, score screen), calls Start and Update, and clicks the button named on each line of input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// Application.quitting clears this flag, so the loop stops after a "quit" click as well as at the
// end of input.
bool running = true;
Application.quitting += () => running = false;
Host.Load(0);
Console.WriteLine(Host.Show());
string line;
while (running && (line = Console.ReadLine()) != null)
{
    // Click returns null after a real click, so the new state is printed; otherwise its message is
    // printed instead.
    Console.WriteLine(Host.Click(line.Trim()) ?? Host.Show());
}

public static class Host
{
    public static int scene;
    /// <summary>
    /// -1 means no scene is waiting to be built; the sceneLoaded handler sets it, and Frame
    /// consumes it.
    /// </summary>
    static int next = -1;
    /// <summary>
    /// Scripts made while a scene is being built; they wait here until SetUp sends them Start.
    /// </summary>
    static List<MonoBehaviour> fresh = new List<MonoBehaviour>();

    static Host()
    {
        // The handler only records the index, so a LoadScene called during Update builds nothing
        // until that Update pass is over.
        SceneManager.sceneLoaded += index => next = index;
    }

    public static void Load(int index)
    {
        SceneManager.LoadScene(index);
        Frame();
    }

    // One frame: Update on every live script, then the scene that a script loaded.
    public static void Frame()
    {
        // FindObjectsOfType returns a snapshot array, so scripts whose objects a LoadScene removes
        // during this loop still get their Update.
        foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>())
        {
            Send(script, "Update");
        }
        if (next >= 0)
        {
            scene = next;
            next = -1;
            // After building, Frame runs again, so the new scripts get Start and then their first
            // Update at once; a further LoadScene from them repeats this.
            SetUp();
            Frame();
        }
    }

    // A click on a shown button; a hidden or missing one gets an answer instead.
    public static string Click(string name)
    {
        // Find only searches active objects, so a hidden button gives null just as a missing one
        // does.
        Button button = Find<Button>(name);
        if (button == null)
        {
            return "no button " + name + " here";
        }
        button.onClick();
        Frame();
        return null;
    }

    public static string Show()
    {
        IEnumerable<string> texts = Object.FindObjectsOfType<Text>().Select(t => t.gameObject.name + ": " + t.text);
        // An unset sprite prints as empty; the alpha shows whether a present button is dimmed.
        IEnumerable<string> buttons = Object.FindObjectsOfType<Button>().Select(b => "[" + b.gameObject.name + "] " + b.image.sprite?.name + " " + b.colors.normalColor.a);
        return string.Join("\n", texts.Prepend("scene " + scene).Concat(buttons));
    }

    public static T Find<T>(string name) where T : Component
    {
        return Object.FindObjectsOfType<T>().FirstOrDefault(c => c.gameObject.name == name);
    }

    public static void Send(MonoBehaviour script, string message)
    {
        // The lookup includes non-public methods, so private Start and Update are found; a type
        // without the method is skipped silently.
        script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)?.Invoke(script, null);
    }

    // A script on its own object, each public Button, Text, AudioSource and Sprite field filled with one named after it.
    static MonoBehaviour Script(Type type)
    {
        MonoBehaviour script = (MonoBehaviour)new GameObject(type.Name).AddComponent(type);
        // GetFields lists only public fields. Each Component-typed field gets its own object named
        // after the field, which is how Find("red") or Find("unwrap") reach them.
        foreach (FieldInfo field in type.GetFields())
        {
            if (field.FieldType == typeof(Sprite))
            {
                field.SetValue(script, new Sprite { name = field.Name });
            }
            else if (field.FieldType.IsSubclassOf(typeof(Component)))
            {
                field.SetValue(script, new GameObject(field.Name).AddComponent(field.FieldType));
            }
        }
        fresh.Add(script);
        return script;
    }

    static void Button(string name, Action onClick)
    {
        ((Button)new GameObject(name).AddComponent(typeof(Button))).onClick += onClick;
    }

    static void SetUp()
    {
        if (scene == 0)
        {
            background menu = (background)Script(typeof(background));
            Button[] colours = { menu.red, menu.blue, menu.golden };
            // i runs from 1 to 3 for red, blue and golden. Copying it into colour gives each
            // lambda its own value; capturing i directly would make every button pass 4.
            for (int i = 1; i <= 3; i++)
            {
                int colour = i;
                colours[i - 1].onClick += () => menu.ChangeColour(colour);
                ChoosePresent choose = (ChoosePresent)Script(typeof(ChoosePresent));
                choose.scene = i;
                choose.present = colours[i - 1].gameObject;
            }
            Button("play", menu.Play);
            Button("highscore", menu.Highscore);
            Button("quit", menu.Quit);
            Script(typeof(Gamesplayed));
            MonoBehaviour music = Script(typeof(DontDestroy));
            music.gameObject.tag = "music";
            music.gameObject.AddComponent(typeof(AudioSource));
        }
        else if (scene == 4)
        {
            Script(typeof(HighAsFuck));
            Script(typeof(LastScore));
            Script(typeof(Gamesplayed));
            // This background is made with new, not AddComponent, so it has no object in the
            // scene; only its ToMenu is used.
            Button("menu", new background().ToMenu);
        }
        else
        {
            // Scenes 1 to 3 are built the same way here.
            Initialization game = (Initialization)Script(typeof(Initialization));
            for (int n = 1; n <= 20; n++)
            {
                int card = n;
                // The fields button1 to button20 are read by name through reflection; each gets
                // its card number and starts showing the game's present sprite.
                Button button = (Button)typeof(Initialization).GetField("button" + n).GetValue(game);
                button.onClick += () => game.buttonSprite(card);
                button.image.sprite = game.present;
            }
            Button("menu", game.ToMenu);
            Script(typeof(Timer));
        }
        // Start is sent only after the whole scene exists, so any script's Start can find every
        // other object in it.
        foreach (MonoBehaviour script in fresh)
        {
            Send(script, "Start");
        }
        fresh.Clear();
    }
}
