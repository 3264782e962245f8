/*
 * Base for panels handled by PanelMgr: it stores the panel's type and show style, closes through
 * PanelMgr, and drops button clicks while another panel holds the lock.
 */
using UnityEngine;


/**UI面板 
 * 
 * */

public class PannelBase : UIBase
{
    protected PanelType _paneltype;
    //面板显示类型
    protected PanelShowStyle _type = PanelShowStyle.CenterScaleBigNomal;

    public PanelShowStyle ShowType
    {
        get { return _type; }
        set { _type = value; }
    }

    public PanelType PannelType
    {
        get { return _paneltype; }
        set { _paneltype = value; }
    }



    //关闭自己
    public virtual void Close()
    {
        OnClose(_type);
    }

    //关闭面板
    protected void OnClose(PanelShowStyle type)
    {
        // None means close with the style the panel was opened with.
        if(type == PanelShowStyle.None)
        {
        PanelMgr.Instance.ClosePannel(_paneltype, _type);    
        }
        else
        {
            PanelMgr.Instance.ClosePannel(_paneltype, type);    
        }
        
    }

    protected override void OnBtnClick(GameObject obj)
    {
        if(PanelMgr.Instance.mLockPanel && this != PanelMgr.Instance.mLockPanel)
        {
            return;
        }
        base.OnBtnClick(obj);
        // The comparison ignores case, so a button named Close or CLOSE also closes the panel.
        if (string.Compare("close", obj.name, true) == 0)
        {
            Close();
        }
    }
}
