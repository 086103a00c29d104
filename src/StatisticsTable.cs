/*
 * Builds a table with one column per team of all-time statistics each time the object is enabled,
 * and destroys those columns when it is disabled. The first column is a combined "ALL" entry that
 * sums every loaded team's totals. After it come the top teams ranked by TopTeam, up to
 * maxTeamsCount, stopping at the first team with no championships.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StatisticsTable : MonoBehaviour
{
    public GameObject teamColumn;
    public Transform teamColumnParent;
    public int maxTeamsCount = 5;

    private List<Team> teams;
    private List<GameObject> columns = new List<GameObject>();

    private void Awake()
    {
        // Team assets are loaded once from Resources/Teams, and this same list is re-sorted on
        // each enable.
        teams = new List<Team>(Resources.LoadAll<Team>("Teams"));
    }

    private void OnEnable()
    {
        DisplayStatistics();
    }

    private void DisplayStatistics()
    {
        // The totals entry is a new GameObject with a Team component, reset before summing so that
        // every counter starts at zero.
        Team team = new GameObject().AddComponent<Team>();
        team.teamName = team.shortName = "ALL";
        team.ResetStatistics();

        foreach (var t in teams)
        {
            team.TotalChampionships += t.TotalChampionships;
            team.Total1stPlaces += t.Total1stPlaces;
            team.Total2ndPlaces += t.Total2ndPlaces;
            team.Total3rdPlaces += t.Total3rdPlaces;
            team.TotalKicks += t.TotalKicks;
            team.TotalGoals += t.TotalGoals;
            team.TotalHits += t.TotalHits;
        }

        CreateTeamColumn().DisplayStatistics(team);

        // The sort is descending by championships, so the loop can stop at the first team with
        // zero; every later team also has zero.
        teams.Sort(new TopTeam());

        for (int i = 0; i < maxTeamsCount; i++)
        {
            if (teams[i].TotalChampionships == 0) break;
            CreateTeamColumn().DisplayStatistics(teams[i]);
        }
    }

    private TeamStatistics CreateTeamColumn()
    {
        // Each column is a prefab instance parented without keeping its world position, so it
        // follows the layout of teamColumnParent; the prefab must carry TeamStatistics.
        GameObject gameObject = Instantiate(teamColumn);
        gameObject.transform.SetParent(teamColumnParent, false);

        columns.Add(gameObject);
        return gameObject.GetComponent<TeamStatistics>();
    }

    /// <summary>
    /// Destroys each column held in the list.
    /// </summary>
    private void OnDisable()
    {
        foreach (var p in columns)
        {
            Destroy(p);
        }
    }

    /// <summary>
    /// Orders teams by championships, then first, second and third places, kicks, goals and hits,
    /// all descending, with shortName ascending as the final tie-break.
    /// </summary>
    class TopTeam : IComparer<Team>
    {
        public int Compare(Team a, Team b)
        {
            int result = b.TotalChampionships.CompareTo(a.TotalChampionships);
            if (result == 0)
            {
                result = b.Total1stPlaces.CompareTo(a.Total1stPlaces);
            }
            if (result == 0)
            {
                result = b.Total2ndPlaces.CompareTo(a.Total2ndPlaces);
            }
            if (result == 0)
            {
                result = b.Total3rdPlaces.CompareTo(a.Total3rdPlaces);
            }
            if (result == 0)
            {
                result = b.TotalKicks.CompareTo(a.TotalKicks);
            }
            if (result == 0)
            {
                result = b.TotalGoals.CompareTo(a.TotalGoals);
            }
            if (result == 0)
            {
                result = b.TotalHits.CompareTo(a.TotalHits);
            }
            if (result == 0)
            {
                result = a.shortName.CompareTo(b.shortName);
            }
            return result;
        }
    }
}
