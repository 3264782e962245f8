/*
 * Confirmation panel that loads the Config skin and shows a tip. On ok it either quits the
 * application or requests a replay; ok and cancel both close it with the centered scale style.
 */
using UnityEngine;

public class ConfigMenu : PannelBase
{
    private int    mType;
    public UILabel mTip;

    // Use this for initialization
    protected override void OnStart()
    {
        base.OnStart();

        PanelMgr.mConfigMenu = this;
        // Registering as the lock panel makes ControlMenu ignore its own button clicks while this
        // panel holds the lock.
        PanelMgr.Instance.mLockPanel = this;
    }

    protected override void OnInitSkin()
    {
        MainSkinPath = "Perfabs/Config";
        base.OnInitSkin();
    }

    protected override void OnInitSkinDone()
    {
        base.OnInitSkinDone();

        mTip = Utils.GetChild(transform, "tip").GetComponent<UILabel>();
        // _args[0] picks the action: 0 quits, any other value requests the replay; _args[1] is the
        // tip text.
        mType = (int)_args[0];
        if (mTip)
            mTip.text = (string)_args[1];

    }

    protected override void OnBtnClick(GameObject obj)
    {
        base.OnBtnClick(obj);
        // Buttons are told apart by GameObject name, so renaming the ok or cancel objects in the
        // skin breaks this.
        if (obj.name.Equals("ok"))
        {
            if (mType == 0)
            {
                Application.Quit();
            }
            else
            {
                NotifierMgr.Instance.RequestNotifier(Notifier.REPLAY);
            }

            PanelMgr.Instance.ClosePannel(PanelType.ConfigMenu, PanelShowStyle.CenterScaleBigNomal);
        }
        else if (obj.name.Equals("cancel"))
        {
            PanelMgr.Instance.ClosePannel(PanelType.ConfigMenu, PanelShowStyle.CenterScaleBigNomal);
        }
    }

}
