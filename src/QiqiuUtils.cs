/*
 * Static fields shared by the manager and panels: score, remaining and added seconds, phase flags,
 * config and the last ranking reply.
 */
using UnityEngine;


public class QiqiuUtils
{
    public static bool isIceSkill;
    public static bool isStartBalloonGame;
    public static bool isUpdateBalloon;
    public static int sorce;
    public static int timeCount;
    public static int addTimeCount;
    public static Data_QiqiuConfig qiqiuConfig;
}

public class GlobalMsgData
{
    public static jsondata_qiqiu_score_data qiqiuScoreData;
}
