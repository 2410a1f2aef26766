/*
 * Recreates a scene for the host and the tests by adding the game's components to fresh
 * GameObjects in a set order, then filling every public field of OptionController by reflection.
 * Build first empties the engine's scene. It adds DataManager before SaveAndLoad so that the save
 * file loads into an Instance that already exists. It then picks GameManager or FishFarmManager by
 * build index and gives either one the two Text objects kept here. OpenPanels reads the same
 * cached field list.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scene of a build index as its scene file would: 0 and 1 are the game scene (1 with
/// the fever button), any other is the fish farm, which has no in-game option panel.
/// </summary>
public class GameScene
{
    public OptionController options;
    public RewardForTest reward;
    public Text goldText;
    public Text gemText;

    /// <summary>
    /// Cached once, so Build fills exactly the fields that OpenPanels later reads.
    /// </summary>
    private static readonly FieldInfo[] optionFields =
        typeof(OptionController).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);

    public static GameScene Build(int buildIndex)
    {
        Engine.OpenScene(buildIndex);
        GameScene scene = new GameScene();

        DataManager data = Add<DataManager>("DataManager");
        // Five slots each are set before SaveAndLoad's Awake, so a save holding these arrays
        // replaces them and a save without them keeps these.
        data.purchasedShip = new bool[5];
        data.getHarpoon = new bool[5];
        data.unlockBook = new bool[5];
        Add<SaveAndLoad>("SaveAndLoad");
        SoundManager sound = Add<SoundManager>("SoundManager");
        sound.BGMSource = new AudioSource();
        sound.SFXSource = new AudioSource();
        sound.clickClip = new AudioClip { name = "click" };
        sound.getGoldClip = new AudioClip { name = "gold" };
        Add<GPGSManager>("GPGSManager");

        scene.goldText = new Text();
        scene.gemText = new Text();
        if (buildIndex <= 1)
        {
            GameManager manager = Add<GameManager>("GameManager");
            manager.goldText = scene.goldText;
            manager.gemText = scene.gemText;
        }
        else
        {
            FishFarmManager manager = Add<FishFarmManager>("FishFarmManager");
            manager.goldText = scene.goldText;
            manager.gemText = scene.gemText;
        }
        if (buildIndex == 1)
            Add<FeverButton>("FeverButton");

        scene.options = Add<OptionController>("OptionController");
        foreach (FieldInfo field in optionFields)
        {
            // In the fish farm, fields starting with ingame stay null, and OpenPanels skips them.
            if (buildIndex > 1 && field.Name.StartsWith("ingame"))
                continue;
            // GameObject fields get a named panel and Sprite fields a sprite named after the field
            // without Image or _slime, so offImage would give off. Any other type gets a new
            // instance from its parameterless constructor.
            if (field.FieldType == typeof(GameObject))
            {
                GameObject panel = new GameObject(field.Name);
                // Every panel starts closed except slimeGemTag.
                panel.SetActive(field.Name == "slimeGemTag");
                field.SetValue(scene.options, panel);
            }
            else if (field.FieldType == typeof(Sprite))
                field.SetValue(scene.options, new Sprite { name = field.Name.Replace("Image", "").Replace("_slime", "") });
            else
                field.SetValue(scene.options, Activator.CreateInstance(field.FieldType));
        }
        scene.reward = Add<RewardForTest>("RewardForTest");
        return scene;
    }

    private static T Add<T>(string name) where T : MonoBehaviour, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    /// <summary>The names of the option controller's panels that are open.</summary>
    public string[] OpenPanels()
    {
        return optionFields.Select(f => f.GetValue(options) as GameObject)
            .Where(o => o != null && o.activeSelf).Select(o => o.name).ToArray();
    }
}
