/*
 * Manages six daily mission slots. On Start, it compares the saved date with today. On a new day
 * it resets the daily counters, assigns mission ids 0–5 to the slots and clears the progress
 * rewards. Otherwise it reloads each slot's saved id and works out whether the slot is finished.
 * Completion is checked again whenever the game restarts or returns to the menu. Unclaimed
 * missions are those finished in this session but not yet marked as received in the save.
 */
using System;
using UnityEngine;

public class EverydayMissionManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it can be used from any Start. The last instance to wake wins.
    /// </summary>
    public static EverydayMissionManager instance { get; private set; }

    //每天的任务
    [Header("配置文件")]
    public EverydayMissionConfig everydayMissionConfig;
    [HideInInspector]
    public EverydayMissionItem[] missions = new EverydayMissionItem[6];
    [HideInInspector]
    public bool[] isFinish = new bool[6];

    public Action onMissionReceive;


    private void Awake()
    {
        instance = this;
    }



    void Start()
    {
        GetEverydayMission();
        // Start depends on GameManager.instance already being set.
        GameManager.instance.onRestart += CheckEverydayMission;
        GameManager.instance.onReturnMenu += CheckEverydayMission;
    }

    /// <summary>
    /// 获取尚未领取的任务数量
    /// </summary>
    /// <returns></returns>
    public int GetUnclaimedMissionNumber()
    {
        int number = 0;
        for (int i = 0; i < isFinish.Length; i++)
        {
            if (isFinish[i])
            {
                // The slot index i is used as the key for the saved received flag.
                bool receive = GameSave.instance.GetEverydayMissionReceive(i);
                if (!receive)
                {
                    number++;
                }
            }
        }
        return number;
    }

    /// <summary>
    /// 获取每日任务
    /// </summary>
    private void GetEverydayMission()
    {
        //获取本地日期
        string date = System.DateTime.Now.ToShortDateString();
        //如果跟上次保存时间不同
        if (GameSave.instance.date != date)
        {
            Debug.Log("新的一天");
            GameSave.instance.date = date;
            //重置今日游戏时间
            GameSave.instance.playTime = 0;
            //重置今日游玩次数
            GameSave.instance.playNumber = 0;
            //以下是初始化每日任务
            GameSave.instance.SetEverydayMission(0, 0, false);
            GameSave.instance.SetEverydayMission(1, 1, false);
            GameSave.instance.SetEverydayMission(2, 2, false);
            GameSave.instance.SetEverydayMission(3, 3, false);
            GameSave.instance.SetEverydayMission(4, 4, false);
            GameSave.instance.SetEverydayMission(5, 5, false);
            missions[0] = everydayMissionConfig.missions[0];
            missions[1] = everydayMissionConfig.missions[1];
            missions[2] = everydayMissionConfig.missions[2];
            missions[3] = everydayMissionConfig.missions[3];
            missions[4] = everydayMissionConfig.missions[4];
            missions[5] = everydayMissionConfig.missions[5];

            //初始化阶段奖励
            GameSave.instance.SetProgressReward(0, false);
            GameSave.instance.SetProgressReward(1, false);
            GameSave.instance.SetProgressReward(2, false);
            //第一个打开游戏的任务完成
            isFinish[0] = true;

        }
        else
        {
            for (int i = 0; i < 6; i++)
            {
                //获取任务ID
                int id = GameSave.instance.GetEverydayMissionId(i);
                //读取任务
                missions[i] = everydayMissionConfig.missions[id];
                //是否已经完成
                float value = GetValueOfMissionType(missions[i].type);
                // Example: for a Distance mission with a target of 500 and todayBestDistance of
                // 620, 620 ≥ 500, so the slot is finished.
                if (value >= missions[i].missionTarget)
                {
                    isFinish[i] = true;
                }
                else
                {
                    isFinish[i] = false;

                }
            }
        }
    }

    /// <summary>
    /// 检查每日任务是否完成
    /// </summary>
    private void CheckEverydayMission()
    {
        for (int i = 0; i < 6; i++)
        {
            // Only slots that are not yet finished are checked again, so a finished slot stays
            // finished for the session.
            if (!isFinish[i])
            {
                float value = GetValueOfMissionType(missions[i].type);
                isFinish[i] = value >= missions[i].missionTarget;
            }
        }
    }



    /// <summary>
    /// Login always returns 1, so any target ≤ 1 is met. Unknown types return 0.
    /// </summary>
    private float GetValueOfMissionType(MissionType missionType)
    {
        switch (missionType)
        {
            case MissionType.Login:
                return 1;
            case MissionType.Distance:
                return GameSave.instance.todayBestDistance;
            case MissionType.DistanceTotal:
                return GameSave.instance.todayDistance;
            case MissionType.PlayNumber:
                return GameSave.instance.playNumber;
            case MissionType.PlayTime:
                return GameSave.instance.playTime;
            case MissionType.SpecialThing:
                return GameSave.instance.todaySpecialThing;
            default:
                return 0;
        }
    }



}
