using UnityEngine.Events;

[System.Serializable]
public class Mission
{
    public static Mission current;
    public static UnityEvent onMissionStarted = new UnityEvent();

    // Target: scores (or exactly these scores), goals or targets hit
    public int scores;
    public bool scoresEqualsOnly;
    public int goals;
    public int targets;
}
