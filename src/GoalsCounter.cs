/*
 * Keeps a Text component showing GameManager.Goals, writing it once in Awake and again after every
 * goal event.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class GoalsCounter : MonoBehaviour
{
    private Text goals;

    private void Awake()
    {
        goals = GetComponent<Text>();

        OnGoal();
        GameManager.onGoal.AddListener(OnGoal);
    }

    public void OnGoal()
    {
        goals.text = GameManager.Goals.ToString();
    }
}
