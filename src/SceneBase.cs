/*
 * Empty base class for the full-screen scenes that SceneMgr.ReplaceScene creates.
 */
using UnityEngine;

public class SceneBase : UIBase
{
   


}
