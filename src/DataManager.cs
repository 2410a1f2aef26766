using UnityEngine;

/// <summary>
/// Holds the player's data. SaveAndLoad writes its public fields to the save file and reads them
/// back when the game starts.
/// </summary>
public class DataManager : MonoBehaviour {
    public static DataManager Instance;

    public bool musicOFF;
    public bool SFXOFF;
    // True once the partner install reward has been claimed.
    public bool slimePanel;
    public bool resultTutorialEnd;
    public int currentGold;
    public int currentDiamond;
    public int fishFarmGold;
    public int bestScore;
    // Seconds left on the fever timer.
    public float feverTime;
    public bool[] purchasedShip;
    public bool[] getHarpoon;
    public bool[] unlockBook;

    void Awake()
    {
        Instance = this;
    }
}
