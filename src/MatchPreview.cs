/*
 * On Start, fires exactly one of three inspector-assigned events chosen by
 * MissionManager.gameMode: championship, training, or any other mode.
 */
using UnityEngine;
using UnityEngine.Events;

public class MatchPreview : MonoBehaviour
{
    public UnityEvent onChampionship;
    public UnityEvent onTraining;
    public UnityEvent onOtherGameMode;

    void Start ()
    {
        if (MissionManager.gameMode == GameMode.Championship)
        {
            onChampionship.Invoke();
        }
        else if (MissionManager.gameMode == GameMode.Training)
        {
            onTraining.Invoke();
        }
        else
        {
            onOtherGameMode.Invoke();
        }
	}
}
