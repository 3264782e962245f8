/*
 * Holds an object's health and energy, starting at 1000 of 1000 health and zero energy.
 */
using UnityEngine;

public class ObjParam  {

	public float mHpMax;
    public float mHp;
    public float nEnerge;

    public ObjParam()
    {
        mHpMax = 1000;
        mHp = 1000;
        nEnerge = 0;
    }
}
