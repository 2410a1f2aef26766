using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The fish farm scene's manager. It shows the gold and gems.
/// </summary>
public class FishFarmManager : MonoBehaviour {
    public Text goldText;
    public Text gemText;

    public void ResetGold()
    {
        goldText.text = DataManager.Instance.currentGold.ToString();
        gemText.text = DataManager.Instance.currentDiamond.ToString();
    }
}
