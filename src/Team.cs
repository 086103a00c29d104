/*
 * Holds a team's art, the championship counters that Championship resets and updates, and lifetime
 * statistics that are not cached but are read and written through PlayerPrefs on every access.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public class Team : MonoBehaviour
{
    public string teamName;
    public string shortName;
    public Sprite flag;
    public Texture tShirt;
    public Texture shorts;

    // Championship
    public int teamGroup;
    public int games;
    public int win;
    public int lose;
    public int scores;

    // Player's statistics with the team, kept in PlayerPrefs under the team's name
    public int TotalChampionships { get { return Load(); } set { Save(value); } }
    public int Total1stPlaces { get { return Load(); } set { Save(value); } }
    public int Total2ndPlaces { get { return Load(); } set { Save(value); } }
    public int Total3rdPlaces { get { return Load(); } set { Save(value); } }
    public int TotalKicks { get { return Load(); } set { Save(value); } }
    public int TotalGoals { get { return Load(); } set { Save(value); } }
    public int TotalHits { get { return Load(); } set { Save(value); } }

    public void ResetStatistics()
    {
        // Assigns from right to left, each setter saving 0 under its own key.
        TotalChampionships = Total1stPlaces = Total2ndPlaces = Total3rdPlaces = TotalKicks = TotalGoals = TotalHits = 0;
    }

    /// <summary>
    /// CallerMemberName supplies the calling property's name, so a team named Red keeps TotalGoals
    /// under RedTotalGoals; a key that was never saved reads as 0.
    /// </summary>
    private int Load([CallerMemberName] string key = null)
    {
        return PlayerPrefs.GetInt(teamName + key);
    }

    private void Save(int value, [CallerMemberName] string key = null)
    {
        PlayerPrefs.SetInt(teamName + key, value);
    }
}
