/*
 * Lets the player step through all team assets in alphabetical order of name, shows the chosen
 * team and dresses the kit materials in its textures. The choice is stored in PlayerPrefs by name
 * and resolved back to the first team with that name. Other public methods restyle the kits for a
 * championship match or for a random opponent other than the player's championship team.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TeamSelection : MonoBehaviour
{
    // Key to save team in PlayerPrefs
    private const string teamKey = "PlayerTeam";

    public Text teamName;
    public Image teamFlag;
    public Text teamNumber;
    public Material tShirt;
    public Material shorts;
    public Material opponentTShirt;
    public Material opponentShorts;

    /// <summary>
    /// Static, so it is shared by all instances and readable from other scripts.
    /// </summary>
    public static Team currentTeam;
    private List<Team> teams;
    private List<string> teamNames;

    private void Awake()
    {
        // Loading teams
        teams = new List<Team>();
        teams.AddRange(Resources.LoadAll<Team>("Teams"));

        teamNames = new List<string>();
        foreach (var t in teams)
        {
            teamNames.Add(t.teamName);
        }
        // The sorted names, not the Team list, define the browse order; the team list itself stays
        // in load order.
        teamNames.Sort();

        // Restore team if saved, or set first team
        if (!LoadTeam())
        {
            // With no saved key, or a saved name that matches no loaded team, the alphabetically
            // first team is used.
            currentTeam = GetTeam(teamNames[0]);
        }
        DisplayTeam();
    }

    #region Restart
    /// <summary>
    /// For editor iteration time restarting score
    /// </summary>
    private void Restart()
    {
        DeleteTeam();
        teamName.text = currentTeam.teamName;
        gameObject.SetActive(true);
    }
    #endregion // Restart

    #region Select team
    public void NextTeam()
    {
        ChangeTeam(ChangeDirection.Next);
    }

    public void PrevTeam()
    {
        ChangeTeam(ChangeDirection.Previous);
    }

    private void ChangeTeam(ChangeDirection change)
    {
        // The position is looked up by name each time; with 5 teams, Next from index 4 wraps to 0,
        // and Previous from 0 wraps to 4.
        int index = teamNames.IndexOf(currentTeam.teamName);
        if (change == ChangeDirection.Next)
        {
            index++;
            index %= teamNames.Count;
        }
        else if (change == ChangeDirection.Previous)
        {
            index--;
            if (index < 0)
            {
                index = teamNames.Count - 1;
            }
        }

        currentTeam = GetTeam(teamNames[index]);
        DisplayTeam();
        // Every change is saved immediately, so the last team shown is restored on the next
        // launch.
        SaveTeam();
    }
    #endregion // Select team

    #region PlayerPrefs
    /// <summary>
    /// Save team
    /// </summary>
    private void SaveTeam()
    {
        PlayerPrefs.SetString(teamKey, currentTeam.teamName);
    }

    /// <summary>
    /// Load last chosen team
    /// </summary>
    private bool LoadTeam()
    {
        bool hasTeamKey = PlayerPrefs.HasKey(teamKey);
        if (hasTeamKey)
        {
            string teamName = PlayerPrefs.GetString(teamKey);
            currentTeam = GetTeam(teamName);
        }

        // Returns false when the key exists but its name matches no loaded team, so the caller
        // falls back to the first team.
        return hasTeamKey && currentTeam != null;
    }

    /// <summary>
    /// Linear search by exact name that returns the first match, or null when none matches.
    /// </summary>
    private Team GetTeam(string teamName)
    {
        foreach (var a in teams)
        {
            if (a.teamName == teamName)
            {
                return a;
            }
        }
        return null;
    }

    private void DeleteTeam()
    {
        PlayerPrefs.DeleteKey(teamKey);
    }
    #endregion // PlayerPrefs

    private void DisplayTeam()
    {
        teamName.text = currentTeam.teamName.ToUpper();
        teamFlag.sprite = currentTeam.flag;
        // The counter reads like "3/12": the one-based alphabetical position over the total team
        // count.
        teamNumber.text = (teamNames.IndexOf(currentTeam.teamName) + 1) + "/" + teams.Count;

        // Setting mainTexture on a Material changes every renderer that uses that material.
        tShirt.mainTexture = currentTeam.tShirt;
        shorts.mainTexture = currentTeam.shorts;
    }

    public void ChangeFormForChampionship()
    {
        tShirt.mainTexture = Championship.playersTeam.tShirt;
        shorts.mainTexture = Championship.playersTeam.shorts;

        // Requires an opponent to be set on Championship.
        opponentTShirt.mainTexture = Championship.opponentTeam.tShirt;
        opponentShorts.mainTexture = Championship.opponentTeam.shorts;
    }

    public void RandomOpponent()
    {
        // Works on a copy so that removing the player's team leaves the browse list intact; the
        // int overload of Random.Range excludes its upper bound, so any remaining team can be
        // picked.
        List <Team> tmp = teams.GetRange(0, teams.Count);
        tmp.Remove(Championship.playersTeam);
        Team opponent = tmp[Random.Range(0, tmp.Count)];

        opponentTShirt.mainTexture = opponent.tShirt;
        opponentShorts.mainTexture = opponent.shorts;
    }

    enum ChangeDirection { Next, Previous }
}
