/*
 * Counts score events since the last mission start and shows that count; the counter and the text
 * reset to zero whenever a mission starts.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class TargetsCounter : MonoBehaviour
{
    private Text targets;
    private int targetsCount;

    private void Awake()
    {
        targets = GetComponent<Text>();

        Mission.onMissionStarted.AddListener(() =>
        {
            targetsCount = 0;
            targets.text = "0";
        });
        // Every score event counts as one, regardless of how many points it carried.
        GameManager.onScore.AddListener(OnTargetHit);
    }

    public void OnTargetHit()
    {
        targetsCount++;
        targets.text = targetsCount.ToString();
    }
}
