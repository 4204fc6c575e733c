using System;
using TMPro;
using UnityEngine;

/// <summary>
/// Counts the days in a row on which the daily reward was opened. The last day is kept in
/// PlayerPrefs, since PlayerData's fields must not change.
/// </summary>
public class DailyReawardManager : MonoBehaviour
{
    private const string LAST_DAY_KEY = "lastRewardDay";

    public void CheckReward(TextMeshProUGUI consecutiveDaysText)
    {
        int today = (int)(DateTime.Today.Ticks / TimeSpan.TicksPerDay);
        PlayerData data = Mangers.SaveLoad.playerData;

        // The day after the last one adds one, the same day keeps the count, a later day starts again.
        if (PlayerPrefs.HasKey(LAST_DAY_KEY))
        {
            int lastDay = PlayerPrefs.GetInt(LAST_DAY_KEY);
            if (today == lastDay + 1)
            {
                data.ConsecutiveDays++;
            }
            else if (today != lastDay)
            {
                data.ConsecutiveDays = 1;
            }
        }

        PlayerPrefs.SetInt(LAST_DAY_KEY, today);
        PlayerPrefs.Save();
        Mangers.SaveLoad.Save();
        consecutiveDaysText.SetText(data.ConsecutiveDays.ToString());
    }
}
