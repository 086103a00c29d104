/*
 * Redraws the championship screen whenever the Championship component reports a stage change or a
 * new result for the player's match, and hides the result panels on restart. DisplayStage reads
 * the static Championship state: current stage, opponent, last match result and the stage that
 * match was in. It fills either the group rows or one playoff bracket with the teams from
 * GetStage, then toggles the group, playoff, next-match and result panels. Stage 0 is the group
 * stage, stages 1 to playoffs.Length are playoff rounds, and any later stage shows final results.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChampionshipTable : MonoBehaviour
{
    public Championship championship;

    // Команды в групповом этапе
    public TeamInGroup[] teamsInGroup;
    // Команды в плейофф
    public TeamInPlayoff[] teamsInPlayoff1;
    public TeamInPlayoff[] teamsInPlayoff2;
    public TeamInPlayoff[] teamsInPlayoff3;
    public TeamInPlayoff[] teamsInPlayoffFinal;
    // Либо выбор участья в турнире, либо следующий матч
    public GameObject selectGroup;
    // Групповой этап
    public GameObject group;
    public GameObject groupNextMatchButton;
    public GameObject groupPlayButton;
    // Следующий матч
    public GameObject playersNextMatch;
    // Плейофф
    public GameObject[] playoffs;
    // Результаты
    public GameObject[] results;
    /// <summary>
    /// Listeners are registered in Awake, so the championship reference must be assigned before
    /// this object loads; both change events lead to the same full redraw.
    /// </summary>
    private void Awake()
    {
        championship.onStageChanged.AddListener(DisplayStage);
        championship.onPlayersMatchChanged.AddListener(DisplayStage);
        championship.onRestart.AddListener(DisableResults);
    }

    private void DisplayStage()
    {
        Debug.Log(Championship.lastPlayersMatch);

        // For playoff stages this list is also indexed directly into the bracket rows at the end.
        List<Team> teams = championship.GetStage();

        // Отображение командного этапа
        TeamInPlayoff[] teamsInPlayoff = null;

        if (Championship.currentStage == 0)
        {
            // The player's group is a contiguous block of the team list; with 4 rows and teamGroup
            // 2, the rows show teams 8 to 11.
            int start = Championship.playersTeam.teamGroup * teamsInGroup.Length;
            for (int i = 0; i < teamsInGroup.Length; i++)
            {
                teamsInGroup[i].DisplayStats(teams[start + i]);
            }
            foreach(var p in playoffs)
            {
                p.SetActive(false);
            }
        }
        else if (Championship.currentStage == 1)
        {
            teamsInPlayoff = teamsInPlayoff1;
        }
        else if (Championship.currentStage == 2)
        {
            teamsInPlayoff = teamsInPlayoff2;
        }
        else if (Championship.currentStage == 3)
        {
            teamsInPlayoff = teamsInPlayoff3;
        }
        else if (Championship.currentStage == 4)
        {
            // Only the first two teams of the list go into the final bracket.
            teams = teams.GetRange(0, 2);
            teamsInPlayoff = teamsInPlayoffFinal;
        }

        // Выбор матча или развитие событий чемпионата
        if (Championship.opponentTeam == null)
        {
            playersNextMatch.SetActive(false);
            selectGroup.SetActive(true);
        }
        else
        {
            playersNextMatch.SetActive(true);
            selectGroup.SetActive(false);
        }

        // In the group stage, the play button appears while the pending match has no result, and
        // the next-match button appears once it has one.
        if (Championship.lastPlayersMatchStage == 0)
        {
            group.SetActive(true);

            groupPlayButton.SetActive(false);
            groupNextMatchButton.SetActive(false);

            if (Championship.opponentTeam != null)
            {
                if (Championship.lastPlayersMatch == MatchResult.None)
                {
                    groupPlayButton.SetActive(true);
                }
                else
                {
                    groupNextMatchButton.SetActive(true);
                }
            }
        }
        else if (Championship.currentStage > 0 && Championship.currentStage <= playoffs.Length)
        {
            // Playoff rounds run from 1 to playoffs.Length and map to playoffs[currentStage - 1];
            // this branch runs only when the player's last match was outside the group stage.
            group.SetActive(false);

            Debug.Log("LastPlayersMatchStage = " + Championship.lastPlayersMatchStage);
            Debug.Log("CurrentStage = " + Championship.currentStage);

            playoffs[Championship.currentStage - 1].SetActive(true);
        }

        // Результаты
        if (Championship.currentStage > playoffs.Length)
        {
            group.SetActive(false);
            foreach (var p in playoffs)
            {
                p.SetActive(false);
            }

            // The player's index in the final list picks the result panel: indexes 0, 1 and 2 use
            // their own panel, index 3 shares panel 2, and a team not in the list (-1) uses panel
            // 3.
            int place = teams.IndexOf(Championship.playersTeam);
            Debug.Log("Place = " + place);
            if (place == -1)
            {
                place = 3;
            }
            else if (place == 3)
            {
                place = 2;
            }
            results[place].SetActive(true);

            // Once the championship is over, the container holding the selection panel is hidden
            // as well.
            selectGroup.transform.parent.gameObject.SetActive(false);
        }

        // Плейофф
        if (teamsInPlayoff != null)
        {
            // Rows are filled in list order, so the chosen bracket must have at least as many
            // entries as the stage's team list.
            for (int i = 0; i < teams.Count; i++)
            {
                teamsInPlayoff[i].DisplayTeam(teams[i]);
            }
        }
    }

    /// <summary>
    /// Called on restart so that a new championship starts with every result panel hidden.
    /// </summary>
    private void DisableResults()
    {
        foreach(var p in results)
        {
            p.SetActive(false);
        }
    }
}
