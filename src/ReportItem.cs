/*
 * Shows one block of run statistics: distance, deaths, destroyed obstacles, the specialThing count
 * and a rating text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReportItem : MonoBehaviour {
    [SerializeField]
    private Text distanceText;
    [SerializeField]
    private Text deathText;
    [SerializeField]
    private Text destroyObstacleText;
    [SerializeField]
    private Text specialThingText;
    [SerializeField]
    private Text evaluateText;

    public void SetInfo(float distance, int death, int destroyObstacle, int specialThing, string evaluate) {
        // An exact zero shows as "0"; any other distance keeps two decimals, so 12.5 shows as
        // "12.50".
        if(distance == 0f) {
            distanceText.text = "0";
        } else {
            distanceText.text = distance.ToString("f2");
        }
        deathText.text = death.ToString();
        destroyObstacleText.text = destroyObstacle.ToString();
        specialThingText.text = specialThing.ToString();
        evaluateText.text = evaluate;
    }
} 
