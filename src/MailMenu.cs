/*
 * Mail list scene: once the skin loads, it clones a template row ten times into that row's parent.
 * Each clone gets a test name, the current time and a delete button, and the rows are laid out top
 * to bottom. The return button goes back to the scene opened before this one.
 */
using UnityEngine;
using System;

public class MailMenu : SceneBase
{

    private GameObject _item = null;
    protected override void OnStart()
    {
        base.OnStart();

    }

    protected override void OnInitSkin()
    {
        MainSkinPath = "Perfabs/Mail";
        base.OnInitSkin();
    }

    protected override void OnInitSkinDone()
    {
        base.OnInitSkinDone();

        _item = skin.transform.Find("PanelMove/Items/Item").gameObject;

        ShowItems();


    }

    void ShowItems()
    {
        if (_item == null)
        {
            Debug.Log("item cant find!");
            return;
        }


        for (int i = 0; i < 10; i++)
        {
            GameObject go = GameObject.Instantiate(_item) as GameObject;
            // Setting parent keeps the world pose, so rotation and scale are reset to local
            // defaults afterwards; InitItem sets the position.
            go.transform.parent = _item.transform.parent;
            go.SetActive(true);
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localScale = Vector3.one;

            InitItem(go,i);
        }
        
    }

    void InitItem(GameObject item,int index)
    {
        // Rows are 90 units apart: index 0 sits at y 114, index 9 at y -696.
        item.transform.localPosition = new Vector3(0, 114-90*index, 0);
        
        UILabel name = item.transform.FindChild("name").GetComponent<UILabel>();
        UILabel time = item.transform.FindChild("time").GetComponent<UILabel>();
        name.text = "TesT" + index.ToString();

        time.text = DateTime.Now.ToString();
        GameObject delete = item.transform.FindChild("delete").gameObject;
        UIEventListener listener = UIEventListener.Get(delete);
        listener.onClick = ClickDelete;
        // Renaming the delete button to its row index lets ClickDelete identify the row from the
        // clicked object's name.
        delete.name = index.ToString();
    }

    void ClickDelete(GameObject go)
    {
        Debug.Log(go.name);
    }


    protected override void OnBtnClick(GameObject obj)
    {
        base.OnBtnClick(obj);

        if (obj.name == "return")
        {
            SceneMgr.Instance.ReturnLastScene();
        }
    }

} 
