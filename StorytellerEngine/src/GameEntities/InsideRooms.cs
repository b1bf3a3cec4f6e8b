/*
 * Room variants that differ mainly in their flags, plus two with their own behaviour. A DarkRoom
 * keys everything on its LightsOn state: in the dark it prints only its dark description, hides
 * actors, items and containers, never counts as visited, and offers and allows only the exit back
 * the way the actor last came in. It saves and restores that direction. A TravelThroughRoom never
 * keeps an entering actor but passes it straight on through the exit in the same direction.
 */
using StorytellerEngine.GameLibrary;

namespace StorytellerEngine.GameEntities;

using static Utils.StringExtensions;

public class DarkRoom : InsideRoom
{
    public string DarkDescription { get; set; }
    public RoomDirections LastEnteredDirection { get; set; }

    public DarkRoom(string internalId) : base(internalId)
    {
        Flags |= ItemFlags.Dark;
    }

    #region GameObject

    protected internal override void CreateFromDescription(GameEntityDescription desc)
    {
        base.CreateFromDescription(desc);

        // Rooms without a darkdesc property fall back to this default sentence.
        DarkDescription = desc.GetProperty("darkdesc", "It is dark and you cannot see.");
    }

    protected override void SaveItem(GameObjectData saveState)
    {
        base.SaveItem(saveState);

        saveState.ObjectState["lastEnteredDirection"] = LastEnteredDirection;
    }

    protected override void RestoreItem(GameState game, GameObjectData savedData)
    {
        base.RestoreItem(game, savedData);

        // Convert.ToInt32 accepts the saved value whether it comes back as the enum or as another
        // numeric type.
        LastEnteredDirection = (RoomDirections)Convert.ToInt32(savedData.ObjectState["lastEnteredDirection"]);
    }

    #endregion

    #region Room

    /// <summary>
    /// In the dark this is always false, whatever the base says.
    /// </summary>
    protected override bool HasVisitedBefore => HasState(ItemState.LightsOn) && base.HasVisitedBefore;

    protected override void DescribeRoom()
    {
        if (HasState(ItemState.LightsOn))
            base.DescribeRoom();
        else
            GameContext.Instance.Engine.Say(DarkDescription);
    }

    protected override void DescribeActors()
    {
        if (HasState(ItemState.LightsOn))
            base.DescribeActors();
    }

    protected override void DescribeItems()
    {
        if (HasState(ItemState.LightsOn))
            base.DescribeItems();
    }

    protected override void DescribeContainers(bool shouldAlsoDescribeIfEmpty)
    {
        if (HasState(ItemState.LightsOn))
            base.DescribeContainers(shouldAlsoDescribeIfEmpty);
    }

    protected override void ActorEntering(Actor actor, RoomDirections entryDirection)
    {
        base.ActorEntering(actor, entryDirection);

        LastEnteredDirection = entryDirection;
    }

    public override bool CanLeave(RoomDirections exitDirection)
    {
        if (!HasState(ItemState.LightsOn))
        {
            // Only the inverse of the entry direction is allowed, as GameState.InvertDirection
            // computes it: if the actor came in by direction X, leaving works only by
            // InvertDirection(X).
            return exitDirection == GameState.InvertDirection(LastEnteredDirection);
        }

        return base.CanLeave(exitDirection);
    }

    /// <summary>
    /// This keeps the listed exits in step with CanLeave, so a dark room shows only the way back.
    /// </summary>
    protected override bool FilterVisibleExits(KeyValuePair<RoomDirections, RoomExit> exit)
    {
        if (!HasState(ItemState.LightsOn))
            return exit.Key == GameState.InvertDirection(LastEnteredDirection);

        return base.FilterVisibleExits(exit);
    }

    public override void ExplainWhyCannotLeave(RoomDirections direction)
    {
        if (!HasState(ItemState.LightsOn))
        {
            Item.Say("It's too dark to see, better not move around and risk injury.");
            return;
        }

        base.ExplainWhyCannotLeave(direction);
    }

    public override bool CanSeeContent(Item item)
    {
        // The base decides first, and darkness can only hide more; in the dark, only items flagged
        // VisibleInDarkness stay visible.
        var canSee = base.CanSeeContent(item);

        if (HasState(ItemState.LightsOn) || !canSee)
            return canSee;

        if (item.HasFlag(ItemFlags.VisibleInDarkness))
            return true;

        return false;
    }

    #endregion
}

/// <summary>
/// A common base for rooms that are inside a building. Mainly it adds Inside to the flags.
/// </summary>
public class InsideRoom : Room
{
    public InsideRoom(string internalId) : base(internalId)
    {
        Flags |= ItemFlags.Inside;
    }
}

/// <summary>
/// A room that has a window from the outside but should not be treated as an outside room.
/// </summary>
public class InsideRoomWithWindow : InsideRoom
{
    public InsideRoomWithWindow(string internalId) : base(internalId)
    {
        Flags |= ItemFlags.Inside;
    }
}

public class OutsideRoom : Room
{
    public OutsideRoom(string internalId) : base(internalId)
    {
        Flags |= ItemFlags.Outside;
    }
}

public abstract class TravelThroughRoom : Room
{
    public TravelThroughRoom(string internalId)
        : base(internalId)
    {
    }

    protected override void ActorEntering(Actor actor, RoomDirections entryDirection)
    {
        // The actor is forwarded without calling the base entering logic and continues in
        // entryDirection, so that exit must exist in Exits.
        actor.EnterNewLocation(GameState.Find<Room>(Exits[entryDirection].DestinationId), entryDirection, false);
    }
}
