/*
 * Holds the level's food, wood, gold and mana amounts and posts a resource-specific AmountChanged
 * notification whenever one actually changes. GetResource and SetResource map an
 * INGAME_RESOURCE_TYPE onto the four properties. The request methods check, apply and refund a
 * source's ResourceContainer: OUT subtracts and any other type adds. Every change goes through a
 * property setter, so every path notifies.
 */
using static LevelControl;
using UnityEngine;

public class ResourceManager : MonoBehaviour
{
    private int food;
    private int wood;
    private int gold;
    private int mana;

    #region Properties
    public int Food
    {
        get
        {
            return this.food;
        }
        set
        {
            // Writing the current value returns early and posts nothing. No range is enforced, so
            // amounts can go below zero.
            if(this.food == value)
            {
                return;
            }

            this.food = value;
            NotificationCenter.DefaultCenter.PostNotification(gameObject, "FoodAmountChanged");
        }
    }

    public int Wood
    {
        get
        {
            return this.wood;
        }
        set
        {
            if (this.wood == value)
            {
                return;
            }

            this.wood = value;
            NotificationCenter.DefaultCenter.PostNotification(gameObject, "WoodAmountChanged");
        }
    }

    public int Gold
    {
        get
        {
            return this.gold;
        }
        set
        {
            if (this.gold == value)
            {
                return;
            }

            this.gold = value;
            NotificationCenter.DefaultCenter.PostNotification(gameObject, "GoldAmountChanged");
        }
    }

    public int Mana
    {
        get
        {
            return this.mana;
        }
        set
        {
            if (this.mana == value)
            {
                return;
            }

            this.mana = value;
            NotificationCenter.DefaultCenter.PostNotification(gameObject, "ManaAmountChanged");
        }
    }
    #endregion

    #region Public methods
    public int GetResource(INGAME_RESOURCE_TYPE type)
    {
        switch (type)
        {
            case INGAME_RESOURCE_TYPE.FOOD:
                return Food;
            case INGAME_RESOURCE_TYPE.WOOD:
                return Wood;
            case INGAME_RESOURCE_TYPE.GOLD:
                return Gold;
            case INGAME_RESOURCE_TYPE.MANA:
                return Mana;
        }

        // Reached only for values outside the four handled cases; the caller gets 0 along with the
        // error log.
        Debug.LogError("Unknown INGAME_RESOURCE_TYPE: " + type.ToString());

        return 0;
    }

    public void SetResource(INGAME_RESOURCE_TYPE type, int amount)
    {
        switch(type)
        {
            case INGAME_RESOURCE_TYPE.FOOD:
                Food = amount;
                break;
            case INGAME_RESOURCE_TYPE.WOOD:
                Wood = amount;
                break;
            case INGAME_RESOURCE_TYPE.GOLD:
                Gold = amount;
                break;
            case INGAME_RESOURCE_TYPE.MANA:
                Mana = amount;
                break;
            default:
                Debug.LogError("Unknown INGAME_RESOURCE_TYPE: " + type.ToString());
                break;
        }
    }
    #endregion

    #region ILevelControlDestination
    public bool RequirementsMet(ILevelControlRequestSource source)
    {
        // A source without requirements always passes. Otherwise every stock must be at least the
        // container's amount, whatever its ResourceType. For example, Food 5 and Wood 2 against a
        // need of Food 3 and Wood 4 fails on wood.
        return !source.Requirements || (Food >= source.RequirementsContainer.Food
        && Wood >= source.RequirementsContainer.Wood
        && Gold >= source.RequirementsContainer.Gold
        && Mana >= source.RequirementsContainer.Mana);
    }

    public void ApplyRequirements(ILevelControlRequestSource source)
    {
        if(!source.Requirements)
        {
            return;
        }

        // The container's ResourceType decides whether the amounts are taken or given.
        ApplyResourceContainer(source.RequirementsContainer);
    }

    public void RefundRequirements(ILevelControlRequestSource source)
    {
        if (!source.Requirements)
        {
            return;
        }

        // Undoes ApplyRequirements: an OUT container's amounts come back, an IN one's are taken.
        int sign = source.RequirementsContainer.ResourceType == RESOURCE_REFLOW_TYPE.OUT ? 1 : -1;
        // For example, with an OUT container holding Gold 10, ApplyRequirements took 10; here sign
        // is 1 and Gold gains 10. Each line posts its own notification when its amount changes.
        Food += sign * source.RequirementsContainer.Food;
        Wood += sign * source.RequirementsContainer.Wood;
        Gold += sign * source.RequirementsContainer.Gold;
        Mana += sign * source.RequirementsContainer.Mana;
    }
    #endregion

    public void ApplyResourceContainer(ResourceContainer rContainer)
    {
        // The four setters run one after another, so up to four notifications fire, and a zero
        // amount posts nothing for that resource.
        if (rContainer.ResourceType == RESOURCE_REFLOW_TYPE.OUT)
        {
            Food -= rContainer.Food;
            Wood -= rContainer.Wood;
            Gold -= rContainer.Gold;
            Mana -= rContainer.Mana;
        }
        else
        {
            Food += rContainer.Food;
            Wood += rContainer.Wood;
            Gold += rContainer.Gold;
            Mana += rContainer.Mana;
        }
    }

    public ResourceParam GetResourceParamsOfType(RESOURCE_TYPE resourceType)
    {
        // Forwards to the ResourceConfigurator singleton; this component stores no parameter data
        // of its own.
        return ResourceConfigurator.Instance.GetResourceParamsOfType(resourceType);
    }
}
