/*
 * Login screen: once its skin loads it registers itself as SceneMgr.mLoginMenu, finds the account
 * and password inputs, and routes clicks from every collider in it to OnBtnClick. The login button
 * logs the account and opens the loading scene.
 */
using UnityEngine;

public class LoginMenu : SceneBase
{
    UIInput _inputAcc = null;
    UIInput _inputPwd = null;


    protected override void OnInitSkin()
    {
        MainSkinPath = "Perfabs/Login";
        base.OnInitSkin();
    }

	protected override void OnInitSkinDone ()
    {
        SceneMgr.mLoginMenu = this;


        _inputAcc = Utils.GetChild(this.transform,"InputAcc").GetComponent<UIInput>();
        _inputPwd = Utils.GetChild(this.transform, "InputPwd").GetComponent<UIInput>();

        // The true argument includes inactive children, so buttons hidden at load still get the
        // click handler.
        BoxCollider[] list = this.GetComponentsInChildren<BoxCollider>(true);
        for (int i = 0, imax = list.Length; i < imax; ++i)
        {
            BoxCollider bc = list[i];
            UIEventListener listener = UIEventListener.Get(bc.gameObject);
            listener.onClick = OnBtnClick;
        }
	}

    protected override void OnBtnClick(GameObject obj)
    {
        if (obj.name == "loginbtn")
        {
            ClickLogin();
        }
    }

    void ClickLogin()
    {
        Debug.Log(string.Format("acc:{0}",_inputAcc.value));
        // Argument 0 makes the loading screen open the main menu.
        SceneMgr.Instance.ReplaceScene(SceneType.TransMenu, 0);
    }
}
