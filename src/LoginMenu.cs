using UnityEngine;

public class LoginMenu : MonoBehaviour
{
    UIInput _inputAcc = null;
    UIInput _inputPwd = null;


	void Start ()
    {
        // Published first so TransMenu can hide this menu once the loading screen starts.
        SceneMgr.mLoginMenu = this;


        _inputAcc = Utils.GetChild(this.transform,"InputAcc").GetComponent<UIInput>();
        _inputPwd = Utils.GetChild(this.transform, "InputPwd").GetComponent<UIInput>();

        // Every child collider, inactive ones too, gets the same handler; buttons are told apart
        // by GameObject name.
        BoxCollider[] list = this.GetComponentsInChildren<BoxCollider>(true);
        for (int i = 0, imax = list.Length; i < imax; ++i)
        {
            BoxCollider bc = list[i];
            UIEventListener listener = UIEventListener.Get(bc.gameObject);
            listener.onClick = OnBtnClick;
        }
	}

    private void OnBtnClick(GameObject obj)
    {
        if (obj.name == "loginbtn")
        {
            ClickLogin();
        }
    }

    void ClickLogin()
    {
        Debug.Log(string.Format("acc:{0}",_inputAcc.value));
        // Argument 1 makes the loading screen open the battle instead of the main menu.
        SceneMgr.Instance.ReplaceScene(SceneType.TransMenu, 1);
    }
}
