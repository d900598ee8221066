using UnityEngine;

/// <summary>
/// The rules of a clash between the hero and a neighbouring card, shared by all heroes.
/// </summary>
public class LogicCollision : MonoBehaviour
{
    public virtual void Initiate()
    {
    }

    public virtual void NullifyWeaponArray()
    {
    }

    public virtual bool CanClashWithThisCard(CardData characterCardData, CardData cardData)
    {
        return false;
    }

    public virtual void ClashCardsData(CardData characterCardData, CardData cardData)
    {
    }
}
