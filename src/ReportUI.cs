/*
 * Result screen that fills a today block and a total block from GameSave when it starts. The
 * confirm button plays a button sound and closes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReportUI : UIBase {
    /// <summary>
    /// 今天战绩
    /// </summary>
    [SerializeField]
    private ReportItem todayReport;

    /// <summary>
    /// 总战绩
    /// </summary>
    [SerializeField]
    private ReportItem totalReport;

    /// <summary>
    /// 确定按钮
    /// </summary>
    [SerializeField]
    private Button okButton;

    private void Start() {
        SetReport();
        okButton.onClick.AddListener(OkButtonOnClick);
    }

    private void SetReport() {
        var gs = GameSave.instance;
        // The rating strings are fixed text here, not derived from the statistics passed alongside
        // them.
        todayReport.SetInfo(gs.todayDistance, gs.todayDeath, gs.todayDestroyObstacle, gs.todaySpecialThing, "差点意思");
        totalReport.SetInfo(gs.totalDistance, gs.totalDeath, gs.totalDestroyObstacle, gs.totalSpecialThing, "新手水平");
    }
    
    //确定按钮点击
    private void OkButtonOnClick () {
        SoundManager.instance.PlayButtonSound();
        UIManager.instance.CloseUI();
    }
}
