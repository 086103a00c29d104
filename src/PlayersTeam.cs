/*
 * On Start, copies the name and flag of the player's championship team into the assigned UI
 * elements.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayersTeam : MonoBehaviour
{
    public Text teamName;
    public Image flag;

    void Start ()
    {
        teamName.text = Championship.playersTeam.teamName;
        flag.sprite = Championship.playersTeam.flag;
	}
}
