using UnityEngine;
using System;

public class RewardForTest : MonoBehaviour
{
    public string endDateString = "14/05/2017";
    public void ClickTestButton() {
		// Parsed with the current culture, so a day-first string can throw FormatException under
		// month-first settings.
		DateTime endDate = Convert.ToDateTime(endDateString);
		DateTime timeNow = UnbiasedTime.Instance.Now();
		// Strictly earlier, so rewards stop at midnight starting the end date.
		if( timeNow.CompareTo(endDate) < 0) {
			SoundManager.Instance.ClickSound();

			for (int i = 0; i < DataManager.Instance.purchasedShip.Length; ++i) {
				DataManager.Instance.purchasedShip[i] = true;
			}
			for (int i = 0; i < DataManager.Instance.getHarpoon.Length; ++i) {
				DataManager.Instance.getHarpoon[i] = true;
			}
			for (int i = 0; i < DataManager.Instance.unlockBook.Length; ++i) {
				DataManager.Instance.unlockBook[i] = true;
			}
			DataManager.Instance.currentDiamond += 10000;
		}
    }
}
