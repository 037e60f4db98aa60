// The start: it does the host's part that Unity would do for the drill's scripts. It builds each scene's objects
// as the scripts expect them, passes the user's commands on as presses, moves the engine's clock and shows the
// screen as text. Commands, one a line: a public method's name, NAME on/off, slider VALUE, wait SECONDS.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Runs the drill as a console loop. Start hooks Build into the engine and loads the title scene.
// Each input line then goes through Do, which turns it into a toggle change, a slider move, a
// clock advance or a call of a public method on the current scene's script. Screen prints the
// scene's labels, slider, picture, toggles, panel position and sounds after each line. Build and
// Do share the static script field, which Build sets for each of the three scenes it knows.
Host.Start();
Console.Write(Host.Screen());
for (string line; (line = Console.ReadLine()) != null;)
{
    Console.WriteLine("> " + line);
    string answer = Host.Do(line);
    if (answer != null) Console.WriteLine(answer);
    Console.Write(Host.Screen());
}

public static class Host
{
    /// <summary>
    /// Build makes each inner array into one ToggleGroup, so turning one name on turns the rest of
    /// that array off. Every name must be a Toggle field of SelectScript; otherwise Find gives null
    /// and the GetComponent call on it throws.
    /// </summary>
    static readonly string[][] radioGroups =
    {
        new[] { "toggleTe", "toggleFu" },
        new[] { "toggleTi1", "toggleTi2" },
        new[] { "toggleTn1", "toggleTn2", "toggleTn3", "toggleTn4" },
        new[] { "toggleFi1", "toggleFi2" },
        new[] { "toggleFn1", "toggleFn2" },
    };

    static MonoBehaviour script;

    public static void Start()
    {
        // This is set before the load because Engine.Load calls BuildScene to make the new scene's
        // objects before it calls their Start.
        Engine.BuildScene = Build;
        SceneManager.LoadScene("Title_Scene");
    }

    static void Build(string scene)
    {
        switch (scene)
        {
            case "Title_Scene":
                script = new GameObject("TitleScript").AddComponent<TitleScript>();
                break;
            case "Select_Scene":
                SelectScript select = new GameObject("SelectScript").AddComponent<SelectScript>();
                // Each public Toggle field gets its own object named after the field, so a command
                // such as "LessonB4 on" finds it by that name.
                foreach (FieldInfo field in typeof(SelectScript).GetFields().Where(field => field.FieldType == typeof(Toggle)))
                {
                    field.SetValue(select, new GameObject(field.Name).AddComponent<Toggle>());
                }
                foreach (string[] names in radioGroups)
                {
                    ToggleGroup group = new ToggleGroup();
                    foreach (string name in names) GameObject.Find(name).GetComponent<Toggle>().group = group;
                }
                select.panelPages = new GameObject("panelPages");
                script = select;
                break;
            case "Dsp_Adjective":
                GameObject managerObject = new GameObject("AdjManager");
                managerObject.AddComponent<AudioSource>();
                AdjManager manager = managerObject.AddComponent<AdjManager>();
                manager.abc = new AudioClip { name = "click" };  // the click sound: a blank placeholder
                // Every public field whose name starts with dataText gets a blank label of that
                // name, which Screen and the tests read back.
                foreach (FieldInfo field in typeof(AdjManager).GetFields().Where(field => field.Name.StartsWith("dataText")))
                {
                    field.SetValue(manager, Label(field.Name, ""));
                }
                manager.dataText8.GetComponent<Text>().text = "1 秒";
                manager.SoundButton = new GameObject("SoundButton");
                Label("SoundButtonLabel", "Click Sound ON", manager.SoundButton);
                new GameObject("Slider").AddComponent<Slider>().value = 1;
                new GameObject("ImagePic").AddComponent<Image>();
                script = manager;
                break;
        }
    }

    static GameObject Label(string name, string text, GameObject parent = null)
    {
        // Given a parent, the label is recorded as its child, so GetComponentInChildren on
        // SoundButton reaches this Text.
        GameObject label = new GameObject(name, parent);
        label.AddComponent<Text>().text = text;
        return label;
    }

    // Carries out one command; returns null, or a line saying that it names nothing in the scene.
    public static string Do(string command)
    {
        // Emptied first, so Screen and the tests see only the sounds played during this one
        // command.
        AudioSource.Played.Clear();
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2)
        {
            // Parsed with the invariant culture, so "0.5" reads with a dot whatever the machine's
            // locale.
            bool isNumber = float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float number);
            if (words[0] == "wait" && isNumber)
            {
                Engine.Advance(number);
                return null;
            }
            // Only the drill scene builds an object named Slider, so the cast to AdjManager holds
            // whenever this branch runs. The value is set before SliderChange is called, because
            // the stub slider raises no event of its own.
            if (words[0] == "slider" && isNumber && GameObject.Find("Slider")?.GetComponent<Slider>() is Slider slider)
            {
                slider.value = number;
                ((AdjManager)script).SliderChange();
                return null;
            }
            // Setting isOn applies the group rule, so "toggleTi2 on" also turns toggleTi1 off.
            if ((words[1] == "on" || words[1] == "off") && GameObject.Find(words[0])?.GetComponent<Toggle>() is Toggle toggle)
            {
                toggle.isOn = words[1] == "on";
                return null;
            }
        }
        // Only a one-word command can name a method. DeclaredOnly keeps inherited methods such as
        // StopAllCoroutines from answering. A two-word line that fits no branch above, such as
        // "slider abc", ends here with the message.
        MethodInfo method = words.Length == 1
            ? script.GetType().GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
            : null;
        if (method == null) return $"nothing in {Engine.SceneName} answers to \"{command}\"";
        // DoNotWrapExceptions lets an exception from the script surface as itself rather than as a
        // TargetInvocationException.
        method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
        return null;
    }

    public static string Screen()
    {
        StringBuilder screen = new StringBuilder($"[{Engine.SceneName}]\n");
        foreach (GameObject shown in Engine.Objects)
        {
            if (shown.GetComponent<Text>() is Text text) screen.Append($"  {shown.name}: {text.text}\n");
            if (shown.GetComponent<Slider>() is Slider slider) screen.Append($"  {shown.name}: {slider.value}\n");
            if (shown.GetComponent<Image>() is Image image) screen.Append($"  {shown.name}: {image.sprite?.name ?? "(no picture)"}\n");
        }
        string[] on = Engine.Objects.Where(shown => shown.GetComponent<Toggle>()?.isOn == true).Select(shown => shown.name).ToArray();
        if (on.Length > 0) screen.Append($"  on: {string.Join(" ", on)}\n");
        if (GameObject.Find("panelPages") is GameObject panel) screen.Append($"  panelPages at y {panel.transform.localPosition.y}\n");
        foreach (AudioClip clip in AudioSource.Played) screen.Append($"  ♪ {clip.name} played\n");
        return screen.ToString();
    }
}
