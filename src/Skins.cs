/// <summary>
/// The skin chosen for each of the nine heroes, packed into the one saved long that MenuManager
/// passes in (gameAndCharacterData.totalEnemiesSlayed). Hero k's skin is the decimal digit k,
/// counted from the least significant, so the default 0 means skin 0 for everyone.
/// </summary>
public class Skins
{
    public int GetSelectedSkinIDFromThisCharacterAndThisStringOfValues(int characterID, long masterValue)
    {
        return (int)GetDigit(masterValue, characterID);
    }

    /// <summary>
    /// Replaces only this hero's digit; the other heroes keep their skins.
    /// </summary>
    public long GetNewMasterValueWithThisSkinForThisCharacter(long masterValue, int characterID, int skinID)
    {
        long placeValue = GetPlaceValue(characterID);
        return masterValue - GetDigit(masterValue, characterID) * placeValue + skinID * placeValue;
    }

    long GetDigit(long masterValue, int characterID)
    {
        return masterValue / GetPlaceValue(characterID) % 10;
    }

    long GetPlaceValue(int characterID)
    {
        long placeValue = 1;
        for (int i = 0; i < characterID; i++)
        {
            placeValue *= 10;
        }
        return placeValue;
    }
}
