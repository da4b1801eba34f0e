/*
 * Event names passed to SendEvent in the logic graph. They cover the lifecycle stages, then a
 * download event and a load event for the plug, lobby and game resources.
 * MainLogic_CheckGameResource, for example, sends cDownGameResource when bundles are missing and
 * cLoadGameResource otherwise.
 */
using UnityEngine;

public class LogicMsg
{
    /* 插件内部逻辑事件 */
	public const string cEnterInit              = "EnterInit";
    public const string cInitOver               = "InitOver";
    public const string cVersionDif             = "VersionDif";
	public const string cEnterPlug				= "EnterPlug";
    public const string cEnterLobby             = "EnterLobby";
    public const string cEnterGame              = "EnterGame";
    public const string cGameOver               = "GameOver";

    public const string cDownPlugResource       = "DownPlugResource";
    public const string cDownLobbiesResource    = "DownLobbiesResource";
    public const string cDownGameResource       = "DownGameResource";

    public const string cLoadPlugResource       = "LoadPlugResource";
    public const string cLoadLobbyResource      = "LoadLobbyResource";
    public const string cLoadGameResource       = "LoadGameResource";
}
