using UnityEngine;

public class AppStart : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
        // Root is set before the login scene is loaded.
        SceneMgr.Instance.Root = this.gameObject;
        SceneMgr.Instance.ReplaceScene(SceneType.LoginMenu);
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

}
