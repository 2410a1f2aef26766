using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game scene's manager. Its static flags say whether a booster is on and whether play has
/// started or ended, and it shows the gold and gems.
/// </summary>
public class GameManager : MonoBehaviour {
    public static bool booster;
    public static bool gameStart;
    public static bool gameEnd;

    public Text goldText;
    public Text gemText;

    public void ResetGoldAndGem()
    {
        goldText.text = DataManager.Instance.currentGold.ToString();
        gemText.text = DataManager.Instance.currentDiamond.ToString();
    }
}
