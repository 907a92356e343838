using System;

public class BDamageTypeValues
{
	public float physical;
	public float stun;

	public float GetRes(DamageType damageType)
	{
		throw new NotImplementedException();
	}
}
