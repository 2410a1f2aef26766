/*
 * Before the end date, a click marks every ship, harpoon and book as owned or unlocked in the
 * shared data store and adds 10000 diamonds.
 */
using UnityEngine;
using System;

public class RewardForTest : MonoBehaviour
{
    /// <summary>
    /// Must match dd/MM/yyyy exactly, or ParseExact throws on click.
    /// </summary>
    public string endDateString = "14/05/2017";
    public void ClickTestButton() {
		// The end date is day-first whatever the machine's culture.
		DateTime endDate = DateTime.ParseExact(endDateString, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
		DateTime timeNow = UnbiasedTime.Instance.Now();
		// The end date parses as its midnight, so 14/05/2017 itself grants nothing.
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
