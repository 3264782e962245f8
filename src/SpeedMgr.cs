/*
 * Lazily created singleton holding one float speed value, 1 by default, read and written through
 * Speed with no range check.
 */
using UnityEngine;

public class SpeedMgr  {

	private static SpeedMgr mSpeedMgr = null;

	private float mSpeed = 1;

	public static SpeedMgr Instance
	{
		get
		{
			if(mSpeedMgr == null)
			{
				mSpeedMgr = new SpeedMgr();
				
			}
			return mSpeedMgr;
		}
	}

    public float Speed
    {
        get
        {
            return mSpeed;
        }
        set
        {
            mSpeed = value;
        }
    }
	
}
