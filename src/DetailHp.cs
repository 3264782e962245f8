/// <summary>
/// 角色 细节元素类型
/// </summary>
public class DetailHp
{
    public MAPOBJTYPE nAttackType;
    public int nAttack;
    public MAPOBJTYPE nHurtType;
    public int nHurter;
    public float nDamage;
}
