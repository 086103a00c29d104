/*
 * Shows the current mission's goal as upper-case text and stays hidden until a mission starts. The
 * first non-zero field among scores, goals and targets, checked in that order, picks the wording.
 * When all three are zero, the text asks for as many points as possible.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class MissionTargetText : MonoBehaviour
{
    private Text missionTarget;

    private void Awake ()
    {
        missionTarget = GetComponent<Text>();

        Mission.onMissionStarted.AddListener(UpdateMissionTarget);
        // disable for first (default) mission
        gameObject.SetActive(false);
    }

    private void UpdateMissionTarget()
    {
        gameObject.SetActive(true);

        string targetText;

        // A score target takes precedence over goal and target counts, even if those are also set.
        if (Mission.current.scores > 0)
        {
            targetText = Mission.current.scoresEqualsOnly ? "Score exactly " : "Score ";
            targetText += Mission.current.scores + " points";
        }
        else if (Mission.current.goals > 0)
        {
            targetText = "Score " + Mission.current.goals + " goals";
        }
        else if (Mission.current.targets > 0)
        {
            if (MissionManager.gameMode == GameMode.Training)
            {
                int targets = Mission.current.targets;
                // Adds the plural "s" unless the count is exactly one, so 3 gives "Hit target 3
                // times".
                targetText = "Hit target " + targets + " time" + (targets == 1 ? string.Empty : "s");
            }
            else
            {
                targetText = "Hit every target";
            }
        }
        else
        {
            targetText = "Score as many points as you can";
        }

        missionTarget.text = targetText.ToUpper();
    }
}
