/*
 * Drives one scene from the command line. args[0] picks the build index, and one frame runs the
 * components' Start. A header is then printed with the dialog texts and the partner sprite's name.
 * Run maps each input line onto the engine or GameManager's static flags, and Print's screen line
 * follows each known command. The loop stops at end of input or once Application.Quit has set
 * Engine.quit.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: builds the scene of the build index given, runs its first frame, then plays the
/// host's part from the commands on standard input and prints the screen after each.
/// </summary>
public static class Program
{
    /// <summary>
    /// Each click or key command advances one frame of this length, and wait cuts its time into
    /// frames of it.
    /// </summary>
    const float FrameTime = 0.25f;

    public static void Main(string[] args)
    {
        GameScene scene = GameScene.Build(int.Parse(args[0]));
        Engine.Frame(FrameTime);
        OptionController o = scene.options;
        Console.WriteLine(string.Join(" | ", o.option_reallyQuitText.text, o.option_reallyInstallSlimeText.text,
            o.option_achieveGemBySlimeText.text, "partner image " + o.slimeImage.sprite.name).Replace("\n", " "));
        Print(scene);

        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            if (Run(scene, line))
                Print(scene);
            else
                Console.WriteLine("unknown: " + line);
        }
    }

    /// <summary>Runs one command; false when it is unknown.</summary>
    public static bool Run(GameScene scene, string line)
    {
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A one-word line gets an empty command and falls through as unknown, so every branch may
        // read word[1].
        string command = word.Length > 1 ? word[0] : "";
        if (command == "click")
        {
            foreach (MonoBehaviour button in new MonoBehaviour[] { scene.options, scene.reward })
            {
                var method = button.GetType().GetMethod(word[1], Type.EmptyTypes);
                // Only a public parameterless method declared by that class itself counts, so
                // inherited engine methods can't be clicked. The option controller is tried before
                // the reward.
                if (method != null && method.DeclaringType == button.GetType())
                {
                    method.Invoke(button, null);
                    Engine.Frame(FrameTime);
                    return true;
                }
            }
        }
        else if (command == "key" && Enum.TryParse(word[1], out KeyCode key))
        {
            Engine.PressKey(key);
            Engine.Frame(FrameTime);
            return true;
        }
        else if (command == "wait" && float.TryParse(word[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            // For example, wait 0.6 runs frames of 0.25, 0.25 and about 0.1.
            for (float t = 0.0f; t < seconds; t += FrameTime)
                Engine.Frame(Math.Min(FrameTime, seconds - t));
            return true;
        }
        else if (command == "install")
        {
            // Runs no frame, so nothing reacts until a later command runs one.
            AndroidDevice.installedPackages.Add(word[1]);
            return true;
        }
        else if (command == "set" && word.Length > 2 && typeof(GameManager).GetField(word[1]) is { } flag && bool.TryParse(word[2], out bool value))
        {
            flag.SetValue(null, value);
            return true;
        }
        return false;
    }

    static void Print(GameScene scene)
    {
        OptionController o = scene.options;
        Console.WriteLine("time scale " + Time.timeScale + " | open: " + string.Join(" ", scene.OpenPanels())
            + " | music " + o.main_musicText.text + " " + o.main_musicButton.sprite.name + " " + SoundManager.Instance.BGMSource.volume
            + " | SFX " + o.main_SFXText.text + " " + o.main_SFXButton.sprite.name + " " + SoundManager.Instance.SFXSource.volume
            + " | gold " + DataManager.Instance.currentGold + " gems " + DataManager.Instance.currentDiamond
            + " shown " + scene.goldText.text + "/" + scene.gemText.text);
    }
}
