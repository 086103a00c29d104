/*
 * Fills one bracket slot with a team's short name, flag and a win or lose badge, and colours the
 * name differently for the player's team.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeamInPlayoff : MonoBehaviour
{
    public Text teamName;
    public Image teamFlag;
    public Image teamResult;

    public Sprite win;
    public Sprite lose;

    public Color playerTeamText = Color.blue;
    public Color otherTeamText = Color.black;

    public void DisplayTeam(Team team)
    {
        teamName.text = team.shortName;
        // Color of text for player's team
        if (team == Championship.playersTeam)
        {
            teamName.color = playerTeamText;
        }
        else
        {
            teamName.color = otherTeamText;
        }

        teamFlag.sprite = team.flag;

        // Matches results for losers
        teamResult.gameObject.SetActive(true);
        // A team with any win shows the win sprite, a team with losses but no win shows the lose
        // sprite, and a team with neither has its badge hidden.
        if (team.win > 0)
        {
            teamResult.sprite = win;
        }
        else if (team.lose > 0)
        {
            teamResult.sprite = lose;
        }
        else
        {
            teamResult.gameObject.SetActive(false);
        }
    }
}
