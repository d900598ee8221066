/*
 * Fixed lookup tables for nine powers with IDs 0 to 8: icon sprite, whether the power is active,
 * maximum level, per-level recharge time and strength, upgrade price, and the dungeon number and
 * score that unlock it. Each method is a switch on the ID. The level-based methods index a
 * per-power array with powerLevel - 1, so levels count from 1. An unknown ID logs an error and
 * returns a fallback, but a known ID with a level outside its array throws
 * IndexOutOfRangeException. No state is kept between calls.
 */
using UnityEngine;

public class POWERS : MonoBehaviour {	

	public POWERS() {
		
	}

	/// <summary>
	/// Loads the icon on every call, and an unknown ID falls back to the HEALTH icon.
	/// Resources.Load returns null when no sprite exists at the path.
	/// </summary>
	public Sprite GetSpriteById(int powerID) {

		switch (powerID) {
		case 0:
			// Paths are relative to a Resources folder and leave out the file extension.
			return Resources.Load<Sprite> ("Textures/Powers/HEALTH");
		case 1:
			return Resources.Load<Sprite> ("Textures/Powers/DAMAGE_TO_ALL_ENEMIES");
		case 2:
			return Resources.Load<Sprite> ("Textures/Powers/CHARACTER_WEAPON_BUFF");            
		case 3:
			return Resources.Load<Sprite> ("Textures/Powers/FAST_RECHARGE");
		case 4:
			return Resources.Load<Sprite> ("Textures/Powers/ALL_BONUSES_INCREASE");
		case 5:
			return Resources.Load<Sprite> ("Textures/Powers/POTION_EXPLOSION");
		case 6:
			return Resources.Load<Sprite> ("Textures/Powers/SWORD");
		case 7:
			return Resources.Load<Sprite> ("Textures/Powers/WAND");
		case 8:
			return Resources.Load<Sprite> ("Textures/Powers/SWITCH_PLACES");
		default:
			print("ERROR: wrong power id");
			return Resources.Load<Sprite>("Textures/Powers/HEALTH");
		}
    }

    /// <summary>
    /// Only ID 3 returns false. The default branch returns a loaded Sprite, which Unity's implicit
    /// Object-to-bool conversion turns into true when the HEALTH sprite loads and false when it
    /// does not.
    /// </summary>
    public bool IsPowerActive(int powerID) {

        switch (powerID) {
            case 0:
                return true;
            case 1:
                return true;
            case 2:
                return true;
            case 3:
                return false;
            case 4:
                return true;
            case 5:
                return true;
            case 6:
                return true;
            case 7:
                return true;
            case 8:
                return true;
            default:
                print("ERROR: wrong power id");
                return Resources.Load<Sprite>("Textures/Powers/HEALTH");
        }
    }

    /// <summary>
    /// Each maximum equals the length of that power's recharge and strength arrays, so levels 1 to
    /// max are valid lookups there. Unknown IDs get 5.
    /// </summary>
    public int GetMaxLevelByPowerID(int powerID) {

        switch (powerID) {
            case 0:
                return 6;
            case 1:
                return 7;
            case 2:
                return 9;
            case 3:
                return 3;
            case 4:
                return 7;
            case 5:
                return 10;
            case 6:
                return 10;
            case 7:
                return 10;
            case 8:
                return 5;
            default:
                print("ERROR: wrong power id");
                return 5;
        }
    }

    /// <summary>
    /// Example: health (ID 0) at level 4 reads healthRechargeTime[3] = 9. Level 0, or a level past
    /// the array's length, throws.
    /// </summary>
    public int GetRechargeTimeByIDAndLevel(int powerID, int powerLevel) {

        switch (powerID) {
            case 0:
                int[] healthRechargeTime = {10,10,10,9,8,7};
                return healthRechargeTime[powerLevel - 1];                
            case 1:
                int[] meteorRechargeTime = {15,14,14,14,14,14,14};
                return meteorRechargeTime[powerLevel - 1];
            case 2:
                int[] weaponRechargeTime = {9,9,9,9,8,8,8,7,7};
                return weaponRechargeTime[powerLevel - 1];
            case 3:
                // ID 3 has a recharge of 999 at every level, and IsPowerActive reports it as
                // false.
                int[] rechargeRechargeTime = {999,999,999};
                return rechargeRechargeTime[powerLevel - 1];
            case 4:
                int[] bonusesRechargeTime = {11,11,10,10,9,9,9};
                return bonusesRechargeTime[powerLevel - 1];
            case 5:
                int[] fireballsRechargeTime = {14,14,14,14,14,14,14,14,14,14};
                return fireballsRechargeTime[powerLevel - 1];
            case 6:
                int[] swordRechargeTime = {12,12,12,11,10,9,9,9,8,8};
                return swordRechargeTime[powerLevel - 1];
            case 7:
                int[] wandRechargeTime = {12,12,12,11,10,9,9,9,8,8};
                return wandRechargeTime[powerLevel - 1];
            case 8:
                int[] switchPlacesRechargeTime = {20, 19, 18, 17, 16};
                return switchPlacesRechargeTime[powerLevel - 1];
            default:
                print("ERROR: wrong power id");
                return 5;
        }
    }

    /// <summary>
    /// Example: sword (ID 6) at level 7 reads index 6 and returns 6. Switch places (ID 8) returns 0
    /// at every level.
    /// </summary>
    public int GetPowerStrengthByIDAndLevel(int powerID, int powerLevel) { 

        switch (powerID) {
            case 0:
                int[] healthPowerStrength = {2,3,4,5,6,7};
                return healthPowerStrength[powerLevel - 1];
            case 1:
                int[] meteorPowerStrength = {2,3,4,5,6,7,8};
                return meteorPowerStrength[powerLevel - 1];
            case 2:
                int[] weaponPowerStrength = {1,2,3,4,5,6,7,7,8};
                return weaponPowerStrength[powerLevel - 1];
            case 3:
                int[] rechargePowerStrength = {1,2,3};
                return rechargePowerStrength[powerLevel - 1];
            case 4:
                int[] bonusesPowerStrength = {1,2,3,4,5,6,7};
                return bonusesPowerStrength[powerLevel - 1];
            case 5:
                int[] fireballsPowerStrength = {3,4,5,6,7,8,9,10,11,12};
                return fireballsPowerStrength[powerLevel - 1];
            case 6:
                int[] swordPowerStrength = {3,4,5,5,5,5,6,7,8,9};
                return swordPowerStrength[powerLevel - 1];
            case 7:
                int[] wandPowerStrength = {3,4,5,5,5,5,6,7,8,9};
                return wandPowerStrength[powerLevel - 1];
            case 8:
                int[] switchPlacesPowerStrength = {0,0,0,0,0};
                return switchPlacesPowerStrength[powerLevel - 1];
            default:
                print("ERROR: wrong power id");
                return 5;
        }
    }

    /// <summary>
    /// Every price array holds ten entries whatever the power's maximum level, so levels 1 to 10
    /// look up without throwing. Example: weapon (ID 2) costs 500 from level 1 and 50000 from level
    /// 9.
    /// </summary>
    public int GetPriceToUpgradePowerFromThisLevel(int powerID, int powerLevel) {

        switch (powerID) {
            case 0:
                int[] healthPowerPrice = {100,1000,5000,15000,20000,25000,30000, 30000, 30000, 30000};
                return healthPowerPrice[powerLevel - 1];
            case 1:
                int[] meteorPowerPrice = { 100, 1100, 6000, 14000, 20000, 25000, 30000, 30000, 30000, 30000};
                return meteorPowerPrice[powerLevel - 1];
            case 2:
                int[] weaponPowerPrice = { 500, 2000, 6000, 8000, 10000, 15000,30000, 50000,50000, 80000};
                return weaponPowerPrice[powerLevel - 1];
            case 3:
                int[] rechargePowerPrice = { 1000, 5000, 30000, 15000, 20000, 25000, 30000, 30000, 30000, 30000 };
                return rechargePowerPrice[powerLevel - 1];
            case 4:
                int[] bonusesPowerPrice = {100, 1000, 3000, 5000, 5000, 10000, 10000, 10000, 20000, 30000};
                return bonusesPowerPrice[powerLevel - 1];
            case 5:
                int[] fireballsPowerPrice = { 100, 1000, 3000, 5000, 5000, 10000, 10000, 10000, 20000, 30000};
                return fireballsPowerPrice[powerLevel - 1];
            case 6:
                int[] swordPowerPrice = { 100, 1000, 3000, 5000, 5000, 10000, 10000, 10000, 20000, 30000 };
                return swordPowerPrice[powerLevel - 1];
            case 7:
                int[] wandPowerPrice = { 100, 1000, 3000, 5000, 5000, 25000, 30000, 30000, 30000, 30000 };
                return wandPowerPrice[powerLevel - 1];
            case 8:
                int[] switchPlacesPowerPrice = { 3000, 11000, 20000, 25000, 30000, 30000, 30000, 30000, 30000, 30000 };
                return switchPlacesPowerPrice[powerLevel - 1];
            default:
                print("ERROR: wrong power id");
                return 5;
        }
    }

    /// <summary>
    /// Unlock dungeons run from 1 to 4, with two or three powers per dungeon. Unknown IDs unlock at
    /// dungeon 1.
    /// </summary>
    public int GetDungeonNumberToUnlockThisPower(int powerID) {

        switch (powerID) {
            case 0:
                return 1;
            case 1:
                return 1;
            case 2:
                return 2;
            case 3:
                return 2;
            case 4:
                return 3;
            case 5:
                return 3;
            case 6:
                return 3;
            case 7:
                return 4;
            case 8:
                return 4;
            default:
                print("ERROR: wrong power id");
                return 1;
        }
    }

    /// <summary>
    /// Thresholds mostly rise with ID, but ID 1 needs 100, less than ID 0's 120. Unknown IDs fall
    /// back to 300.
    /// </summary>
    public int GetScoreToUnlockThisPower(int powerID) {

        switch (powerID) {
            case 0:
                return 120;
            case 1:
                return 100;
            case 2:
                return 600;
            case 3:
                return 1000;
            case 4:
                return 1400;
            case 5:
                return 2500;
            case 6:
                return 3000;
            case 7:
                return 4000;
            case 8:
                return 5000;
            default:
                print("ERROR: wrong power id");
                return 300;
        }
    }

}
