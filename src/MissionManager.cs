/*
 * Holds the static game mode; StartMission stores the mission as current before notifying, so
 * listeners can read it.
 */
using UnityEngine;

public enum GameMode { Championship, Training, Missions }

public class MissionManager : MonoBehaviour
{
    public static GameMode gameMode;

    public void StartMission(Mission mission)
    {
        Mission.current = mission;
        Mission.onMissionStarted.Invoke();
    }
}
