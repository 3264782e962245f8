/*
 * Switches full-screen scenes one at a time, creating each from its SceneType name under the
 * center anchor. It keeps a history of opened scenes and their arguments, so ReturnLastScene can
 * rebuild the previous one. It also publishes the nine anchor transforms that PanelMgr parents
 * panels to, and opens the exit prompt on Escape while no loading screen runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


/// <summary>
/// 场景跳转管理
/// </summary>
public class SceneMgr : MonoBehaviour
{

    /// <summary>
    /// One history entry: a scene type and the arguments it was opened with.
    /// </summary>
    internal struct SwitchScenOrder
    {
        internal SceneType name;
        internal object[] args;
        internal SwitchScenOrder(SceneType name, object[] args)
        {
            this.name = name;
            this.args = args;
        }
    }

    //管理器
    private static SceneMgr _instance;

    //记录当前新打开的界面
    private GameObject _current;

    private List<SwitchScenOrder> _sceneList = new List<SwitchScenOrder>();

    private GameObject _uiroot;
    //登录界面
    public static LoginMenu mLoginMenu;
    //过场界面
    public static TransMenu mTransMenu;

    public static Transform mTopLeft = null;///< 左上节点
    public static Transform mCenterLeft = null;///< 左中节点
    public static Transform mBottomLeft = null;///< 左下节点

    public static Transform mTopCenter = null;///< 上中节点
    public static Transform mCenter = null;        ///< 中间节点
    public static Transform mBottomCenter = null;///< 下中节点
    public static Transform mTopRight = null;///< 右上节点
    public static Transform mCenterRight = null;///< 右中节点
    public static Transform mBottomRight = null;///< 右下节点

    //是否正在加载
    public bool mLoading = false;

    /// <summary>
    /// Set in Start rather than created on demand, so it is null until this component has started.
    /// </summary>
    public static SceneMgr Instance
    {
        get
        {
            return _instance;
        }
    }

    public GameObject Root
    {
        get { return _uiroot; }
        set { _uiroot = value; }
    }

    // Use this for initialization
    void Start()
    {
        _instance = this;
        GameObject.DontDestroyOnLoad(this);

        // Found by recursive name search; a missing anchor stays null, and panels opened on it get
        // no parent.
        mTopLeft = Utils.GetChild(this.transform, "TopLeft");
        mCenterLeft = Utils.GetChild(this.transform, "CenterLeft");
        mBottomLeft = Utils.GetChild(this.transform, "BottomLeft");
        mTopCenter = Utils.GetChild(this.transform, "TopCenter");
        mCenter = Utils.GetChild(this.transform, "Center");
        mBottomCenter = Utils.GetChild(this.transform, "BottomCenter");
        mTopRight = Utils.GetChild(this.transform, "TopRight");
        mCenterRight = Utils.GetChild(this.transform, "CenterRight");
        mBottomRight = Utils.GetChild(this.transform, "BottomRight");
    }

    // Update is called once per frame
    void Update()
    {
        if (mLoading == false && Input.GetKeyDown(KeyCode.Escape))
        {
            // Repeated presses do nothing while the prompt is open, since PanelMgr ignores a
            // second open of the same type.
            PanelMgr.Instance.OpenPannel(PanelType.ConfigMenu, PanelShowStyle.CenterScaleBigNomal, ArchorPos.Center, 0, "是否退出游戏？");    
        }
    }


    /// <summary>
    /// 切换场景
    /// </summary>
    public void ReplaceScene(SceneType name, params object[] ags)
    {
        string scenename = name.ToString();
        GameObject sceneObj = new GameObject(scenename);
        SceneBase sceneBase = sceneObj.AddComponent(Type.GetType(scenename)) as SceneBase;

        sceneBase.OnInit(ags);
        Utils.MountToSomeObjWithoutPosChange(sceneObj.transform, mCenter);
        // Every call, including the one from ReturnLastScene, pushes an entry, so the last entry
        // is the current scene.
        _sceneList.Add(new SwitchScenOrder(name, ags));

        if (_current != null)
        {
            // The previous scene is destroyed; ReturnLastScene creates it anew.
            GameObject.Destroy(_current);
        }

        _current = sceneObj;
        _current.SetActive(true);
    }

    //回退到上一场景
    public void ReturnLastScene()
    {
        // Needs at least two entries. The top entry is the current scene and the one below it is
        // the target; both are removed because ReplaceScene pushes the target again. For example,
        // [MainMenu, MailMenu] becomes [MainMenu].
        SwitchScenOrder order = _sceneList[_sceneList.Count-2];
        _sceneList.RemoveRange(_sceneList.Count - 2, 2);
        this.ReplaceScene(order.name, order.args);
    }

    /// <summary>
    /// 关闭所有场景
    /// </summary>
    public void CloseAllScene()
    {
        // Only deactivates: nothing is destroyed and the history is kept.
        if (mLoginMenu)
        {
            mLoginMenu.gameObject.SetActive(false);
        }
        if (_current)
        {
            _current.SetActive(false);
        }
    }


}
