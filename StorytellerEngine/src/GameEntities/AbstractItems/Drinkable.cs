using StorytellerEngine.GameLibrary;

namespace StorytellerEngine.GameEntities.AbstractItems;

using static Utils.StringExtensions;

/// <summary>
/// An item that can be drunk.
/// </summary>
public class Drinkable : Item
{
    #region "Properties

    /// <summary>
    /// The name of the item to use in place of this on after drinking.
    /// </summary>
    public string AfterDrinkItem { get; set; }

    #endregion

    public Drinkable(string internalId)
        : base(internalId)
    {
    }

    #region "Item overrides/implementations

    protected internal override void CreateFromDescription(GameEntityDescription desc)
    {
        base.CreateFromDescription(desc);

        AfterDrinkItem = desc.GetProperty("afterDrinking");
    }

    /// <summary>
    /// Drinking first reports via ItemDrunk; an override returning true ends handling there.
    /// Otherwise this item is swapped for the AfterDrinkItem item, and base handling decides the
    /// outcome when no such item is found.
    /// </summary>
    protected override bool OnDrink()
    {
        if (ItemDrunk())
            return true;

        var next = GameState.Find<Item>(AfterDrinkItem);

        if (next == null)
            return base.OnDrink();

        // The swap always counts as handled, so the base drink handling is skipped.
        GameState.SwapItems(this, next);
        return true;
    }

    #endregion

    #region "Events

    /// <summary>
    /// Say that this item was drunk. Return true if the drinking is fully handled.
    /// </summary>
    protected virtual bool ItemDrunk()
    {
        Say($"You drink {TheDesc}.");
        return false;
    }

    #endregion
}
