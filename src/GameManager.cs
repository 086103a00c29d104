/*
 * Holds the match's goals, scores and time as static values; each setter stores the value before
 * raising its event, even when the value is unchanged, so listeners read the new value.
 */
using UnityEngine;
using UnityEngine.Events;

public class GameManager : MonoBehaviour
{
    public static UnityEvent onGoal = new UnityEvent();
    public static UnityEvent onScore = new UnityEvent();
    public static UnityEvent onTimeChanged = new UnityEvent();

    private static int goals;
    private static int scores;
    private static float time;

    public static int Goals
    {
        get { return goals; }
        set { goals = value; onGoal.Invoke(); }
    }

    public static int Scores
    {
        get { return scores; }
        set { scores = value; onScore.Invoke(); }
    }

    // Seconds
    public static float Time
    {
        get { return time; }
        set { time = value; onTimeChanged.Invoke(); }
    }
}
