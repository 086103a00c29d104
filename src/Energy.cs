/*
 * Keeps a static energy count that starts at its maximum of 5; setting Value always raises
 * onValueChanged, and ValuePercent is capped at 1, so 3 gives 0.6 and int.MaxValue gives 1.
 */
using UnityEngine.Events;

public static class Energy
{
    private const int maxValue = 5;

    public static UnityEvent onValueChanged = new UnityEvent();

    // int.MaxValue stands for unlimited
    private static int value = maxValue;

    public static int Value
    {
        get { return value; }
        set { Energy.value = value; onValueChanged.Invoke(); }
    }

    public static float ValuePercent
    {
        get { return System.Math.Min(1f, (float)value / maxValue); }
    }
}
