using System.IO;
using UnityEngine;

/// <summary>
/// Writes DataManager's data to one save file under Application.persistentDataPath and reads it
/// back into DataManager when the game starts. DataManager must be awake first.
/// </summary>
public class SaveAndLoad : MonoBehaviour {
    public static SaveAndLoad Instance;

    private string SavePath
    {
        get { return Path.Combine(Application.persistentDataPath, "save.json"); }
    }

    void Awake()
    {
        Instance = this;

        if (File.Exists(SavePath))
            JsonUtility.FromJsonOverwrite(File.ReadAllText(SavePath), DataManager.Instance);
    }
    public void Save()
    {
        File.WriteAllText(SavePath, JsonUtility.ToJson(DataManager.Instance));
    }
    public void AddFishFarmGold()
    {
        DataManager.Instance.currentGold += DataManager.Instance.fishFarmGold;
        DataManager.Instance.fishFarmGold = 0;
    }
}
