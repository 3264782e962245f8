/// <summary>
/// 通知消息 列表
/// </summary>
public class Notifier
{
	/// <summary>
	/// Message ids used with NotifierMgr registration and requests, and matched in
	/// NpcController.OnReceive.
	/// </summary>
	public const uint MAPOBJ_ATTACKEND = 1;
    public const uint MAPOBJ_DIE = 2;
    public const uint CHANGESPEED = 3;
	public const uint REPLAYSHOW = 3;
    public const uint REPLAY = 4;
	public const uint STARTBATTLE = 5;
	public const uint CHANGEICON = 6;
}
