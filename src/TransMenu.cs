/*
 * Loading screen: it hides the login menu, marks SceneMgr as loading and fills a progress bar in
 * timed steps. When the bar is full it opens the main menu or the fight, according to its first
 * scene argument.
 */
using UnityEngine;
using System.Collections;

public class TransMenu : SceneBase
{
    //载入的进度条
    private UISlider _slider = null;
    private UILabel _labelper = null;
    //转换类型，0打开主菜单，1打开战斗
    private int _type = 0;

	// Use this for initialization
    protected override void OnStart()
    {
        base.OnStart();
        SceneMgr.mTransMenu = this;

        if(SceneMgr.mLoginMenu)
        {
            SceneMgr.mLoginMenu.gameObject.SetActive(false);
        }

        SceneMgr.Instance.mLoading = true;
    }

    protected override void OnInitSkin()
    {
        MainSkinPath = "Perfabs/TranScene";
        base.OnInitSkin();
    }

    protected override void OnInitSkinDone()
    {
        base.OnInitSkinDone();

        //取得进度条
        _slider = skin.transform.Find("progressbar").GetComponent<UISlider>();
        _labelper = skin.transform.Find("Label").GetComponent<UILabel>();

        //设置百分比显示
        _slider.value = 0;
        _labelper.text = string.Format("{0:f2}%", _slider.value);

        // The first argument must be a boxed int: LoginMenu passes 0 and MainMenu's fight button
        // passes 1. Any other value leaves this screen showing after the bar fills.
        _type = (int)_args[0];
        StartCoroutine(UpdateProgress());
    }


    IEnumerator UpdateProgress()
    {
        //本地直接加载，所以此处用来模拟加载进度
        while (_slider.value < 1f)
        {
            // Adds 0.1 every 0.2 seconds, about ten steps in all; a value of 0.3 shows as 30.00%.
            _slider.value += 0.1f;
            _labelper.text = string.Format("{0:f2}%", _slider.value*100);
            yield return new WaitForSeconds(0.2f);
        }
        //加载结束回调
        OnProcessFinish();
    }

    /// <summary>
    /// 加载结束回调，打开主菜单或者战斗
    /// </summary>
    void OnProcessFinish()
    {
        // Cleared first, so Escape works again in the next scene.
        SceneMgr.Instance.mLoading = false;
        switch (_type)
        {
            case 0:
                SceneMgr.Instance.ReplaceScene(SceneType.MainMenu);
                break;
			case 1:
                // CloseAllScene deactivates this screen too, but the rest of this call still runs.
                SceneMgr.Instance.CloseAllScene();
                InitFightScene();
				break;
			default:
				break;
        }
    }

    /**
     * 加载战斗场景 
     * 
     * */
    void InitFightScene()
    {
		ResMgr mgr = ResMgr.GetInstance ();
		GameObject go = mgr.CreateGameObject ("Perfabs/3DRoot", true);
		
        // The control panel opens only when the fight root was created.
        if(go != null)
        {
            PanelMgr.Instance.OpenPannel(PanelType.ControlMenu, PanelShowStyle.DownToSlide, ArchorPos.BottomCenter);
        }

    }
}
