/// <summary>
/// The skin chosen for each of the nine heroes, packed into the one saved long that MenuManager
/// passes in (gameAndCharacterData.totalEnemiesSlayed). Hero k's skin is the decimal digit k,
/// counted from the least significant, so the default 0 means skin 0 for everyone.
/// </summary>
public class Skins
{
    const int numberOfSkins = 9;

    /// <summary>
    /// Always 0..8, because the result indexes the nine skin sprites and outlines. A digit of 9 or
    /// a negative value (an old save may hold anything there) reads as skin 0.
    /// </summary>
    public int GetSelectedSkinIDFromThisCharacterAndThisStringOfValues(int characterID, long masterValue)
    {
        long digit = GetDigit(masterValue, characterID);
        if (digit < 0 || digit >= numberOfSkins)
        {
            return 0;
        }
        return (int)digit;
    }

    /// <summary>
    /// Replaces only this hero's digit; the other heroes keep their skins.
    /// </summary>
    public long GetNewMasterValueWithThisSkinForThisCharacter(long masterValue, int characterID, int skinID)
    {
        if (masterValue < 0)
        {
            masterValue = 0;
        }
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
