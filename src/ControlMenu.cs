/*
 * Playback control panel that loads the Control skin and hides the login menu scene if it is
 * present. It turns button presses into notifier requests for speed changes or for starting the
 * battle. It listens for CHANGEICON to show or hide the start sprite, and also handles REPLAYSHOW
 * for the again object.
 */
using UnityEngine;

public class ControlMenu : PannelBase, INotifier
{
    public Transform mAgain;
    public UISprite  mStart;
    bool mPause = false;
    // Use this for initialization
    protected override void OnStart()
    {
        base.OnStart();

        PanelMgr.mControllMenu = this;

        if (SceneMgr.mLoginMenu)
            SceneMgr.mLoginMenu.gameObject.SetActive(false);

        NotifierMgr.Instance.RegisterNotifier(Notifier.CHANGEICON, this);
    }

    protected override void OnInitSkin()
    {
        MainSkinPath = "Perfabs/Control";
        base.OnInitSkin();
    }

    protected override void OnInitSkinDone()
    {
    	base.OnInitSkinDone();
        mStart = Utils.GetChild(transform, "start").GetComponent<UISprite>();
    }


    protected override void OnBtnClick(GameObject obj)
    {
        // When another panel, such as ConfigMenu, holds the lock, clicks here are dropped before
        // the base handler runs.
        if(PanelMgr.Instance.mLockPanel && this!= PanelMgr.Instance.mLockPanel) return ;
        base.OnBtnClick(obj);
        // Button names map to speed: CHANGESPEED carries the multiplier 1, 2 or 4.
        if (obj.name.Equals("1"))
        {
            NotifierMgr.Instance.RequestNotifier(Notifier.CHANGESPEED, 1.0f);
        }
        else if (obj.name.Equals("2"))
        {
            NotifierMgr.Instance.RequestNotifier(Notifier.CHANGESPEED, 2.0f);
        }
        else if (obj.name.Equals("4"))
        {
            NotifierMgr.Instance.RequestNotifier(Notifier.CHANGESPEED, 4.0f);
        }
        else if (obj.name.Equals("start"))
        {
            NotifierMgr.Instance.RequestNotifier(Notifier.STARTBATTLE) ;
        }
    }

    public void OnReceive( uint nIdx, params object[] param )
    {
        switch ( nIdx )
        {
            case Notifier.REPLAYSHOW:
                // When param[0] is true the again object is shown, and when false it is hidden; a
                // non-bool first argument throws on the cast.
                bool isStop = (bool)param[0];
                mAgain.gameObject.SetActive( isStop );
                break;

            case Notifier.CHANGEICON:
                bool isShow = (bool)param[0];
                // mStart is only set once the skin is done loading, hence the check.
                if(mStart)
                    mStart.gameObject.SetActive(isShow);
                break;
        }
	}
}
