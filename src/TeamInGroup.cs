/*
 * Fills one group-table row with a team's name, flag, games, wins, losses and scores, and colours
 * all its texts to show whether it is the player's team.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeamInGroup : MonoBehaviour
{
    public Text teamName, games, win, lose, scores, place;
    public Image flag;

    public Color playersTeamText = Color.blue;
    public Color otherTeamText = Color.black;

    public void DisplayStats(Team team)
    {
        teamName.text = team.teamName.ToUpper();
        flag.sprite = team.flag;
        games.text = team.games.ToString();
        win.text = team.win.ToString();
        lose.text = team.lose.ToString();
        scores.text = team.scores.ToString();
        // The place shown is the row's position among its siblings plus one, so rows must be
        // ordered in the hierarchy as the standings are.
        place.text = (transform.GetSiblingIndex() + 1).ToString();

        Color color = team == Championship.playersTeam ? playersTeamText : otherTeamText;
        SetColor(color, teamName, games, win, lose, scores, place);
    }

    private void SetColor(Color c, params Text[] text)
    {
        foreach(var a in text)
        {
            a.color = c;
        }
    }
}
