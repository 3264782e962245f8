/*
 * Keeps a unit's floating HurtItem widget in the NGUI layer in step with the unit. Start creates
 * the widget under UI Root/Allproperty and binds it to the parent MapObj's ObjParam. Update moves
 * it each frame to the unit's projected spot, or hides it when the unit is outside the camera's
 * view angle. Hit applies damage and shows the amount.
 */
using UnityEngine;

/// <summary>
/// 角色的伤害，buff图标 等等显示相关
/// </summary>
public class MapObjOthers : MonoBehaviour
{
    /// <summary>
    /// Slot点的父物体实例
    /// </summary>
    private MapObj m_pParent;
    private Camera mainCamera;
    private Camera uiCamera;
    private float mHeight;

    public HurtItem hurtItem;

    void Awake()
    {
        // Awake runs as soon as MapObj adds this component, so the UI camera is found before
        // Start.
        uiCamera = GameObject.Find("UI Root").GetComponentInChildren<Camera>() ;
    }

    // Use this for initialization
    void Start()
    {
        m_pParent = transform.gameObject.GetComponentInParent<MapObj>();
        mainCamera = GameObject.FindGameObjectWithTag("herocamera").GetComponent<Camera>();

        GameObject item = ResMgr.GetInstance().CreateGameObject("Perfabs/HurtItem", true);
        if (item)
        {
            item.transform.parent = GameObject.Find("UI Root/Allproperty").transform;
            item.transform.localEulerAngles = Vector3.zero;
            item.transform.localScale = Vector3.one;
            item.name = m_pParent.name;

            hurtItem = item.GetComponent<HurtItem>();
            hurtItem.txtHurt.text = m_pParent.name;
            hurtItem.SetObjParam(m_pParent.mObjParam);
        }
    }

    private void Update()
    {
        if (hurtItem == null) return;
        Vector3 nDistance = (transform.position - mainCamera.transform.position);
        float visualAngle = Vector3.Angle(nDistance, mainCamera.transform.forward);
        if (visualAngle < mainCamera.fieldOfView)
        {
            NGUITools.SetActive(hurtItem.gameObject, true);
            float dis = Vector3.Distance(transform.position, mainCamera.transform.position);
            hurtItem.transform.localScale = Vector3.one;
            hurtItem.transform.position = WorldToScreenPosition(transform.position);
            // Depth is the negated distance, so nearer units get a larger value: 5 units away
            // gives -5, while 20 away gives -20.
            hurtItem.ChangeDepth((int)-dis);
        }
        else
        {
            NGUITools.SetActive(hurtItem.gameObject, false);
        }
    }

    public void Hit(float nDamage)
    {
        // Hurt clamps nDamage by ref, so the number shown is the damage actually taken, truncated
        // to int.
        m_pParent.Hurt(ref nDamage);
        hurtItem.SetObjParam(m_pParent.mObjParam);
        this.hurtItem.ChangeData((int)nDamage, transform.position, mainCamera);
    }

    Vector3 WorldToScreenPosition(Vector3 position)
    {
        // Projects through the 3D camera to screen pixels, then back into UI-camera world space so
        // the widget sits over the unit.
        return uiCamera.ScreenToWorldPoint(mainCamera.WorldToScreenPoint(position));
    }

}
