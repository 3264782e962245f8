/*
 * User info panel: it loads its skin, lets PannelBase handle the lock and the close button, and
 * logs when the mail button is clicked.
 */
using UnityEngine;

public class UserInfo : PannelBase
{

    protected override void OnStart()
    {
        base.OnStart();
    }

    protected override void OnInitSkin()
    {
        MainSkinPath = "Game/Main/PanelUserInfo";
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
        if(obj.name == "BtnMail")
        {
            Debug.Log("mail");
        }
    }


    public override void Close()
    {
        // Closes with the style the panel was opened with.
        OnClose(_type);
    }

}
