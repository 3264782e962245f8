/*
 * Shows a floating damage number, a health bar and a name label for one object. ChangeData sets
 * the number and restarts a fade tween and a jump tween on the label. When the tweens finish, the
 * label is hidden and moved back to its origin. Update copies the health ratio from the ObjParam
 * given through SetObjParam into the slider every frame.
 */
using UnityEngine;

public class HurtItem : MonoBehaviour
{
    public UILabel txtHurt;
    public UILabel nameLabel;
    private Camera mainCamera;
    private Camera _UICamera;
    public UISlider _hpslider;
    private UIPanel _panel;

    private ObjParam _objParam;
    private Color[] colors = new Color[] { Color.red, Color.yellow, Color.blue, Color.green, Color.white };

    void Awake()
    {
        _panel = GetComponentInParent<UIPanel>();

        _UICamera = GameObject.Find("UI Root").GetComponentInChildren<Camera>();
    }

    void Start()
    {
        nameLabel.text = transform.name;

    }

    public void SetObjParam(ObjParam param)
    {
        _objParam = param;
    }

    /// <summary>
    /// 更新伤害值
    /// </summary>
    public void ChangeData(int hurt, Vector3 position, Camera mainCamera)
    {
        this.mainCamera = mainCamera;

        txtHurt.text = hurt.ToString();
        NGUITools.SetActive(txtHurt.gameObject, true);

        PlayHurtAnimation();
    }


    void Update()
    {
        // Both the slider and an ObjParam are needed; until SetObjParam is called the bar keeps
        // whatever value it had.
        if(_hpslider && _objParam !=null)
        {
            // Float division, so 250 of 1000 health gives 0.25.
            _hpslider.value = _objParam.mHp / _objParam.mHpMax;
        }

    }

    /// <summary>
    /// Projects a world point to the screen with the camera stored by ChangeData, then back into
    /// the UI camera's world space, so ChangeData must have run first.
    /// </summary>
    private Vector3 WorldToScreenPosition(Vector3 position)
    {
        return _UICamera.ScreenToWorldPoint(mainCamera.WorldToScreenPoint(position));
    }

    public void ChangeDepth(int depth)
    {
        _panel.depth = depth;
    }


    /// <summary>
    /// 播放伤害数字动画
    /// </summary>
    private void PlayHurtAnimation()
    {
        TweenAlpha tw = txtHurt.GetComponent<TweenAlpha>();
        if(tw == null)
        {
            tw = txtHurt.gameObject.AddComponent<TweenAlpha>();
        }

        // Tweens are reused and reconfigured on each hit: full opacity down to 0.1 over one
        // second, then the label is hidden.
        tw.from = 1;
        tw.to = 0.1f;
        tw.duration = 1;
        tw.SetOnFinished(() =>
        {
            NGUITools.SetActive(txtHurt.gameObject, false);
        });

        TweenJump tj = txtHurt.GetComponent<TweenJump>();
        if (tj == null)
        {
            tj = txtHurt.gameObject.AddComponent<TweenJump>();
        }
        tj.mHeight = 60;
        tj.m_nJumps = 1;
        // The sideways offset lies between -30 and 30 (a roll of 45 gives 15); the drop is always
        // 50.
        tj.m_delta = new Vector3(Random.Range(0f, 60f) - 30, -50, 0);
        tj.duration = 1;

        tj.SetOnFinished(() =>
            {
                txtHurt.transform.localPosition = Vector3.zero;
            });

        // Resetting before playing makes a new hit restart both tweens from the start, even
        // mid-animation.
        tw.ResetToBeginning();
        tw.PlayForward();

        tj.ResetToBeginning();
        tj.PlayForward();
        


      
    }

}
