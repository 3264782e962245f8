using UnityEngine;

/// <summary>
/// Base of scenes and panels: when the component starts, OnStart runs, then the skin named by
/// MainSkinPath is loaded and placed under this object, then every collider below is routed to
/// OnBtnClick.
/// </summary>
public class UIBase : MonoBehaviour
{
    //打开时传入的参数
    protected object[] _args;
    //皮肤路径，由各界面在OnInitSkin中设置
    protected string MainSkinPath;
    //加载的皮肤
    protected GameObject skin;

    /// <summary>
    /// Keeps the arguments; runs before ShowType and PannelType are set.
    /// </summary>
    public void OnInit(params object[] args)
    {
        _args = args;
    }

    void Start()
    {
        OnStart();
        OnInitSkin();
        OnInitSkinDone();
    }

    protected virtual void OnStart()
    {
    }

    protected virtual void OnInitSkin()
    {
        skin = ResMgr.GetInstance().CreateGameObject(MainSkinPath, true);
        Utils.MountToSomeObjWithoutPosChange(skin.transform, transform);
    }

    protected virtual void OnInitSkinDone()
    {
        // Every child collider, inactive ones too, gets the same handler; buttons are told apart
        // by GameObject name.
        BoxCollider[] list = this.GetComponentsInChildren<BoxCollider>(true);
        for (int i = 0, imax = list.Length; i < imax; ++i)
        {
            UIEventListener listener = UIEventListener.Get(list[i].gameObject);
            listener.onClick = OnBtnClick;
        }
    }

    protected virtual void OnBtnClick(GameObject obj)
    {
    }
}
