/*
 * Plain per-power record: ID, level, recharge time, running recharge timer and strength.
 */
using UnityEngine;

public class PowerData : MonoBehaviour {

	public int powerID;
	public int powerLevel;
	public int rechargeTime;
	public int currentRechargeTimer;
	public int powerStrength;
	

}
