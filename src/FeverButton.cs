using UnityEngine;

/// <summary>
/// Counts down the fever timer, which starts from DataManager.feverTime and is stored back there
/// before a save.
/// </summary>
public class FeverButton : MonoBehaviour {
    public float feverTimer;

    void Start()
    {
        feverTimer = DataManager.Instance.feverTime;
    }
    void Update()
    {
        feverTimer = System.Math.Max(0.0f, feverTimer - Time.deltaTime);
    }
    private void SaveTimeDataForFever()
    {
        DataManager.Instance.feverTime = feverTimer;
    }
}
