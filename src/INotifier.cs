/// <summary>
/// 通知接收者
/// </summary>
public interface INotifier
{
    /// <summary>
    /// Receives notifications registered through NotifierMgr; param layout depends on nIdx.
    /// </summary>
    void OnReceive(uint nIdx, params object[] param);
}
