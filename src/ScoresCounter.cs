/*
 * Keeps a Text component showing GameManager.Scores, writing it once in Awake and again after
 * every score event.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class ScoresCounter : MonoBehaviour
{
    private Text scores;

    private void Awake()
    {
        scores = GetComponent<Text>();

        OnScoresValueChanged();
        GameManager.onScore.AddListener(OnScoresValueChanged);
    }

    public void OnScoresValueChanged()
    {
        scores.text = GameManager.Scores.ToString();
    }
}
