/*
 * Shows the player's team and its current opponent side by side, each with a win or lose badge
 * taken from Championship.lastPlayersMatch. The opponent's badge mirrors the player's result, and
 * badges are hidden for any other result value. DisplayMatch runs in Awake and is public so it can
 * be called again later.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayersMatch : MonoBehaviour
{
    public Text playersName;
    public Image playersFlag;
    public Image playersResult;
    [Space]
    public Text opponentName;
    public Image opponentFlag;
    public Image opponentResult;
    [Space]
    public Sprite win;
    public Sprite lose;

    private void Awake()
    {
        DisplayMatch();
    }

    public void DisplayMatch()
    {
        MatchResult result = Championship.lastPlayersMatch;
        Debug.Log(result);

        DisplayTeam(Championship.playersTeam, playersName, playersFlag, playersResult, result);
        
        // Inverted values for opponent team
        if (result == MatchResult.Win)
        {
            // Only Win and Lose are swapped; any other value passes through unchanged, so both
            // badges stay hidden.
            result = MatchResult.Lose;
        }
        else if(result == MatchResult.Lose)
        {
            result = MatchResult.Win;
        }

        DisplayTeam(Championship.opponentTeam, opponentName, opponentFlag, opponentResult, result);
    }

    private void DisplayTeam(Team team, Text name, Image flag, Image result, MatchResult matchResult)
    {
        // A missing team leaves its name and flag untouched, for example when no opponent is
        // assigned yet.
        if (team == null) return;
        name.text = team.teamName.ToUpper();
        flag.sprite = team.flag;

        // Without a result image, only the name and flag are shown.
        if (result == null) return;
        result.gameObject.SetActive(true);
        if (matchResult == MatchResult.Win)
        {
            result.sprite = win;
        }
        else if (matchResult == MatchResult.Lose)
        {
            result.sprite = lose;
        }
        else
        {
            result.gameObject.SetActive(false);
        }

    }
}
