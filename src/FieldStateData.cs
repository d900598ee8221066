/*
 * Value-type tally of what is on the field: item and enemy counts, traps, summed enemy health,
 * character health and difficulty.
 */
using UnityEngine;

public struct FieldStateData  {

    public int numberOfCoinsOnTheMap;
    public int numberOfHealthsOnTheMap;
    public int numberOfSwordsOnTheMap;
    public int numberOfWandsOnTheMap;
    public int numberOfWeaponsOnTheMap;

    public int numberOfWeakEnemies;
    public int numberOfMediumEnemies;
    public int numberOfHardEnemies;
    public int numberOfBossEnemies;
    public int numberOfEnemiesTotal;

    public int numberOfTraps;

    public int totalEnemiesHealth;
    public int characterHealth;
    public int maxCharacterHealth;

    public int currentDifficulty;

   /// <summary>
   /// Zeroes every field. Because this is a struct, a copy made by assignment or by passing it by
   /// value is reset separately, so call this on the stored field itself, not on a local copy.
   /// </summary>
   public void NullifyData() {
        numberOfCoinsOnTheMap = 0;
        numberOfHealthsOnTheMap = 0;
        numberOfSwordsOnTheMap = 0;
        numberOfWandsOnTheMap = 0;
        numberOfWeaponsOnTheMap = 0;
        
        numberOfWeakEnemies = 0;
        numberOfMediumEnemies = 0;
        numberOfHardEnemies = 0;
        numberOfBossEnemies = 0;
        numberOfEnemiesTotal = 0;

        numberOfTraps = 0;

        totalEnemiesHealth = 0;

        characterHealth = 0;
        maxCharacterHealth = 0;

        currentDifficulty = 0;
    }
}
