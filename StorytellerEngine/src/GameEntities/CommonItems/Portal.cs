/*
 * A portal is a door the player enters rather than opens. Entering succeeds when the portal is not
 * closed and has an In exit, and it moves the player to the room that exit names, after a
 * step-through message and an optional one-time entry achievement read from the description.
 * Opening, closing, pulling and pushing are refused with a message. Shelf and Table are fixed
 * on-containers, the table also allowing things under it, and WaterTap is a fixed scenery prop
 * that points open and close toward filling or using.
 */
using StorytellerEngine.GameLibrary;

namespace StorytellerEngine.GameEntities.CommonItems;

using static Utils.StringExtensions;

/// <summary>
/// A portal to another location, a toilet for example.
/// </summary>
public class Portal : Door
{
    protected string EntryAchievement { get; set; }

    public Portal(string internalId) : base(internalId)
    {
    }

    #region "GameObject

    protected internal override void CreateFromDescription(GameEntityDescription desc)
    {
        base.CreateFromDescription(desc);

        EntryAchievement = desc.GetProperty("entryAchievement");
    }

    #endregion

    #region "Door overrides

    protected virtual bool CanEnter(Actor actor)
    {
        // Both checks are needed, because OnEnter indexes Exits with In as soon as this returns
        // true.
        return !HasState(ItemState.Closed) && Exits.ContainsKey(RoomDirections.In);
    }

    #endregion

    #region "Item event handlers

    protected override bool OnEnter()
    {
        if (!CanEnter(GameState.Player))
        {
            SayCannotEnter();
            // Returning true marks the verb as handled even when entry is refused, so no base
            // handling follows.
            return true;
        }

        // The step-through message and the achievement run before the player is moved.
        ActorEnteringPortal(GameState.Player);
        GameState.Player.EnterNewLocation(GameState.Find<Room>(Exits[RoomDirections.In].DestinationId), RoomDirections.In, false);

        return true;
    }

    #endregion

    #region "Events

    protected virtual void ActorEnteringPortal(Actor actor)
    {
        if (actor == GameState.Player)
        {
            SayStepThrough();

            // The Once key contains InternalId, so each portal keeps its own entry record.
            if (!string.IsNullOrEmpty(EntryAchievement))
                Once(InternalId + "_OnEnter", () => GameState.Achieve(EntryAchievement, InternalId));
        }
    }

    protected virtual void SayCannotEnter()
    {
        Say($"You cannot enter {TheDesc}");
    }

    protected virtual void SayStepThrough()
    {
        Say($"You step through {TheDesc}.");
    }

    #endregion

    #region "Item event handlers

    protected override bool OnOpen()
    {
        Say($"You see no way to open {TheDesc}.");
        return true;
    }

    protected override bool OnClose()
    {
        Say($"You see no way to close {TheDesc}.");
        return true;
    }

    protected override bool OnPull()
    {
        Say($"You carefully pull {TheDesc} but nothing happens.");
        return true;
    }

    protected override bool OnPush()
    {
        Say($"You carefully push {TheDesc} but nothing happens.");
        return true;
    }

    #endregion
}

public class Shelf : OnContainer
{
    public Shelf(string internalId)
        : base(internalId)
    {
        Flags |= ItemFlags.Fixed;
    }
}

public class Table : OnContainer
{
    public Table(string internalId)
        : base(internalId)
    {
        Flags |= ItemFlags.Fixed;
        Flags |= ItemFlags.AllowUnderContainer;
    }
}

/// <summary>
/// The scenery water tap in a bathroom.
/// </summary>
public class WaterTap : Prop
{
    public WaterTap(string internalId)
        : base(internalId)
    {
        Flags |= ItemFlags.Fixed | ItemFlags.Silent;
    }

    #region "Verb handling events

    protected override bool OnOpen()
    {
        Say(
            $@"No need to open {TheDesc}, just {{yellow}}fill something from {TheDesc}{{}} or
					{{yellow}}use something with {TheDesc}.{{}}");

        // After the hint, the result of the base open handler is returned.
        return base.OnOpen();
    }

    protected override bool OnClose()
    {
        Say(
            $@"No need to close {TheDesc}, after you {{yellow}}fill{{}} things from {TheDesc} I'll make sure
					it is closed, don't worry!");

        return base.OnClose();
    }

    #endregion
}
