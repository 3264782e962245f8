/*
 * Opens and closes UI panels, at most one per PanelType, keeping the open ones in a dictionary.
 * Opening builds a GameObject named after the type, attaches the panel class of the same name,
 * parents it under one of SceneMgr's anchor transforms and plays the chosen show animation.
 * Closing removes the entry at once and plays the animation backwards, destroying the object when
 * it ends. While mLockPanel is set, every other panel ignores its button clicks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PanelMgr
{
    private static PanelMgr _instance; 

    //记录当前新打开的界面
    private GameObject _current;
    //存储所有打开的显示面板
    private Dictionary<PanelType, PannelBase> _panels = new Dictionary<PanelType, PannelBase>();
    //面板的父节点
    private Transform _parent = null;
    //手柄面板对象
    public static ControlMenu mControllMenu = null;
    public static ConfigMenu mConfigMenu = null;
    //锁定面板
    public PannelBase mLockPanel = null;

    /// <summary>
    /// A plain lazily created singleton; unlike the MonoBehaviour managers it needs no GameObject.
    /// </summary>
    public static PanelMgr Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PanelMgr();
            }
            return _instance;
        }
    }

    /// <summary>
    /// A destroyed lock panel stops being the lock.
    /// </summary>
    void DestroyPannel(PannelBase panel)
    {
        GameObject.Destroy(panel.gameObject);

        if(panel == mLockPanel)
        {
            mLockPanel = null;
        }
      
    }

    /// <summary>
    /// 显示指定界面
    /// </summary>
    /// <param name="name">界面名称</param>
    public void OpenPannel(PanelType name, PanelShowStyle type,ArchorPos pos, params object[] ags)
    {
		// A second open of the same type is ignored, even with a different style, anchor or
		// arguments.
		if (_panels.ContainsKey (name)) 
		{
			//此界面已经存在了
			return;
		}

        string panelstr = name.ToString();
        GameObject go = new GameObject(panelstr);

        // Type.GetType looks the class up by the enum name, so each PanelType value must be the
        // name of a PannelBase subclass.
        PannelBase panel = go.AddComponent(Type.GetType(panelstr)) as PannelBase;

        // OnInit runs before ShowType and PannelType are assigned below, so during OnInit those
        // properties still hold their defaults.
        panel.OnInit(ags);
        panel.ShowType = type;
        panel.PannelType = name;

        // Anchors come from SceneMgr's statics filled in its Start; an ArchorPos without a case
        // gives a null parent.
        Transform parent = GetArchorTransform(pos);

        Utils.MountToSomeObjWithoutPosChange(go.transform, parent);

        _panels.Add(name, panel);
        _current = go;
        _current.SetActive(true);

        StartShowPanel(panel, panel.ShowType, true);
    }

    /// <summary>
    /// 关闭指定面板
    /// </summary>
    public void ClosePannel(PanelType name, PanelShowStyle type)
    {
        if (!_panels.ContainsKey(name))
        {
            return;
        }

        PannelBase panel = _panels[name];
        if (panel)
        {
            // The entry is removed before the closing animation, so the same type can be opened
            // again while the old object is still animating out.
            _panels.Remove(name);
            StartShowPanel(panel, type, false);
        }
    }

    //开始显示界面，type显示类型,isOpen:是否打开
    void StartShowPanel(PannelBase panel, PanelShowStyle type, bool isOpen)
    {
        // Styles without their own case, such as None, fall to ShowNormal, which shows or destroys
        // the panel at once.
        switch (type)
        {
            case PanelShowStyle.CenterScaleBigNomal: //中心放大
                ShowCenterScaleBigNomal(panel, isOpen);
                break;
            case PanelShowStyle.LeftToSlide:
                ShowToSlider(panel, isOpen, true);
                break;
            case PanelShowStyle.RightToSlide:
                ShowToSlider(panel, isOpen, false);
                break;
            case PanelShowStyle.DownToSlide:
                ShowToDownUp(panel, isOpen, true);
                break;
            case PanelShowStyle.UpToSlide:
                ShowToDownUp(panel, isOpen, false);
                break;
            default:    //正常显示
                ShowNormal(panel, isOpen);
                break;
        }
    }

    //正常显示界面
    void ShowNormal(PannelBase panel, bool isOpen)
    {
        if (isOpen)
        {
            panel.gameObject.SetActive(true);
        }
        else
        {
            DestroyPannel(panel);
        }
    }

    //中心放大
    void ShowCenterScaleBigNomal(PannelBase panel, bool isOpen)
    {
        TweenScale tween = panel.gameObject.GetComponent<TweenScale>();
        if(tween == null)
        {
            tween = panel.gameObject.AddComponent<TweenScale>();
        }
        // Opening grows the panel from zero to full size in 0.2 seconds.
        tween.from = Vector3.zero;
        tween.to = Vector3.one;
        tween.duration = 0.2f;
        // The callback is set on every call and captures this call's isOpen, so one tween
        // component serves both opening and closing; only a close destroys the panel at the end.
        tween.SetOnFinished(() => 
        {
            if (isOpen)
            {
            }
            else
            {
                DestroyPannel(panel);
            }
        });

        // The object is activated for closing too, so the reverse animation can run.
        panel.gameObject.SetActive(true);
        if (isOpen)
        {
            tween.PlayForward();
        }
        else
        {
            // Closing runs the same tween backwards, from full scale to zero, then the finish
            // callback destroys the panel.
            tween.PlayReverse();
        }
    }

    //推入显示
    void ShowToSlider(PannelBase panel, bool isOpen, bool isLeft)
    {
        TweenPosition tween = panel.gameObject.GetComponent<TweenPosition>();
        if (tween == null)
        {
            tween = panel.gameObject.AddComponent<TweenPosition>();
        }
        // LeftToSlide starts 700 units left of the anchor and RightToSlide 700 units right; both
        // end at local (1,1,1), and closing plays the move back out.
        tween.from = isLeft? new Vector3(-700,0,0):new Vector3(700, 0, 0);
        tween.to = Vector3.one;
        tween.duration = 0.2f;
        tween.SetOnFinished(() =>
        {
            if (isOpen)
            {
            }
            else
            {
                DestroyPannel(panel);
            }
        });

        panel.gameObject.SetActive(true);
        if (isOpen)
        {
            tween.PlayForward();
        }
        else
        {
            tween.PlayReverse();
        }
    }


    //向上向下显示
    void ShowToDownUp(PannelBase panel, bool isOpen, bool isDown)
    {
        TweenPosition tween = panel.gameObject.GetComponent<TweenPosition>();
        if (tween == null)
        {
            tween = panel.gameObject.AddComponent<TweenPosition>();
        }
        // DownToSlide starts 400 units below and UpToSlide 400 above; the end point is again local
        // (1,1,1).
        tween.from = isDown ? new Vector3(0,-400,0): new Vector3(0, 400, 0);
        tween.to = Vector3.one;
        tween.duration = 0.2f;
        tween.SetOnFinished(() =>
        {
            if (isOpen)
            {
            }
            else
            {
                DestroyPannel(panel);
            }
        });

        panel.gameObject.SetActive(true);
        if (isOpen)
        {
            tween.PlayForward();
        }
        else
        {
            tween.PlayReverse();
        }
    }

    private Transform GetArchorTransform(ArchorPos pos)
    {
        Transform parent = null;
        switch (pos)
        {
            case ArchorPos.TopLeft:
                parent = SceneMgr.mTopLeft;
                break;
            case ArchorPos.CenterLeft:
                parent = SceneMgr.mCenterLeft;
                break;
            case ArchorPos.BottomLeft:
                parent = SceneMgr.mBottomLeft;
                break;
            case ArchorPos.TopCenter:
                parent = SceneMgr.mTopCenter;
                break;
            case ArchorPos.Center:
                parent = SceneMgr.mCenter;
                break;
            case ArchorPos.BottomCenter:
                parent = SceneMgr.mBottomCenter;
                break;
            case ArchorPos.TopRight:
                parent = SceneMgr.mTopRight;
                break;
            case ArchorPos.CenterRight:
                parent = SceneMgr.mCenterRight;
                break;
            case ArchorPos.BottomRight:
                parent = SceneMgr.mBottomRight;
                break;
        }

        return parent;
    }
}
