using StorytellerEngine.GameLibrary;

namespace StorytellerEngine.GameEntities.AbstractItems;

using static Utils.StringExtensions;

/// <summary>
/// An item that can be eaten.
/// </summary>
public class Eatable : Item
{
    #region "Properties

    /// <summary>
    /// The name of the item to use in place of this on after eating.
    /// </summary>
    public string AfterEatItem { get; set; }

    #endregion

    public Eatable(string internalId)
        : base(internalId)
    {
    }

    #region "Item overrides/implementations

    protected internal override void CreateFromDescription(GameEntityDescription desc)
    {
        base.CreateFromDescription(desc);

        AfterEatItem = desc.GetProperty("afterEating");
    }

    protected override bool OnEat()
    {
        // True from ItemEaten ends handling here; false goes on to the replacement item.
        if (ItemEaten())
            return true;

        // If no item is found for AfterEatItem, the base eating behaviour runs instead.
        var next = GameState.Find<Item>(AfterEatItem);

        if (next == null)
            return base.OnEat();

        // The item left after eating takes this item's place.
        GameState.SwapItems(this, next);
        return true;
    }

    #endregion

    #region "Events

    /// <summary>
    /// Say that this item was eaten. Return true if the eating is fully handled.
    /// </summary>
    protected virtual bool ItemEaten()
    {
        Say($"You eat {TheDesc}.");
        return false;
    }

    #endregion
}
