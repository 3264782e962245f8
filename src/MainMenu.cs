/*
 * Main menu scene whose buttons switch to the mail scene, open the user info panel sliding up from
 * below at the center anchor, or start the loading scene with argument 1, which leads to the
 * fight.
 */
using UnityEngine;

public class MainMenu : SceneBase
{
	// Use this for initialization

    protected override void OnStart()
    {
        base.OnStart();
        


    }

    protected override void OnInitSkin()
    {
        MainSkinPath = "Game/Main/SceneMain";
        base.OnInitSkin();
    }

    protected override void OnInitSkinDone()
    {
        base.OnInitSkinDone();
    }

    protected override void OnBtnClick(GameObject obj)
    {
        base.OnBtnClick(obj);

        ClickBtn(obj);
    }

    void ClickBtn(GameObject obj)
    {
        if (obj.name.Equals("BtnMail"))
        {

            Debug.Log("mail");
            // ReplaceScene records this menu in the history, so the mail scene's return button
            // comes back here.
            SceneMgr.Instance.ReplaceScene(SceneType.MailMenu);
            
        }
        else if (obj.name.Equals("Head"))
        {
            PanelMgr.Instance.OpenPannel(PanelType.UserInfo, PanelShowStyle.DownToSlide, ArchorPos.Center);
        }
        else if (obj.name.Equals("Fight"))
        {
            SceneMgr.Instance.ReplaceScene(SceneType.TransMenu, 1);
        }
    }
}
