/*
 * Items the player operates by turning them on and off. Switch keeps a single TurnedOn state,
 * answers other verbs with hints, and calls the AfterTurnedOn or AfterTurnedOff hook only when the
 * state really changes. Lightswitch uses those hooks to set or clear LightsOn on the room that
 * ultimately contains it and on any rooms listed in its connectedRooms property. Wearable routes
 * wear and take-off through the player, and takes itself off before the base drop handling runs.
 */
using StorytellerEngine.GameLibrary;

namespace StorytellerEngine.GameEntities;

using static Utils.StringExtensions;

public class Switch : Item
{
    public Switch(string internalId)
        : base(internalId)
    {
        Flags |= ItemFlags.Fixed | ItemFlags.Silent;
    }

    protected override bool OnUse()
    {
        Say($@"To use {TheDesc} you will need to either {{yellow}}turn {TheDesc} on{{}} or {{yellow}}off{{}}");
        return true;
    }

    #region "Verb handling events

    /// <summary>
    /// Flipping toggles: a switch that is on goes through the turn-off path and one that is off
    /// goes through turn-on, so the same messages and hooks apply.
    /// </summary>
    protected override bool OnFlip()
    {
        if (HasState(ItemState.TurnedOn))
            return OnTurnOff();
        else
            return OnTurnOn();
    }

    protected override bool OnTurnOff()
    {
        // Hooks fire only on a real change; turning off a switch that is already off only prints a
        // message.
        if (HasState(ItemState.TurnedOn))
        {
            UnsetState(ItemState.TurnedOn);
            Say($"You turn {TheDesc} off.");
            AfterTurnedOff();
        }
        else
            Say($"{TheDesc.Capitalize()} {IsOrAre} already off!");

        return true;
    }

    protected override bool OnTurnOn()
    {
        if (!HasState(ItemState.TurnedOn))
        {
            SetState(ItemState.TurnedOn);
            Say($"You turn {TheDesc} on.");
            AfterTurnedOn();
        }
        else
            Say($"{TheDesc.Capitalize()} {IsOrAre} already on!");

        return true;
    }

    protected override bool OnPush()
    {
        Say($"{TheDesc.Capitalize()} cannot be pushed. Try turning {ItOrThem} on or off.");
        return true;
    }

    protected override bool OnPull()
    {
        Say($"{TheDesc.Capitalize()} cannot be pulled. Try turning {ItOrThem} on or off.");
        return true;
    }

    protected override bool OnTurn()
    {
        Say($"Try turning {TheDesc} on or off.");
        return true;
    }

    #endregion

    #region "Switch events

    /// <summary>
    /// Called after switch is turned on.
    /// </summary>
    protected virtual void AfterTurnedOn() { }

    /// <summary>
    /// Called after the switch is turned off.
    /// </summary>
    protected virtual void AfterTurnedOff() { }

    #endregion
}

public class Lightswitch : Switch
{
    /// <summary>
    /// Other rooms this switch can be made to lighten. Can include outside rooms.
    /// </summary>
    public string[] RoomsConnectedToSwitch { get; set; }

    public Lightswitch(string internalId)
        : base(internalId)
    {
    }

    protected internal override void CreateFromDescription(GameEntityDescription desc)
    {
        base.CreateFromDescription(desc);

        // Room ids are separated by single spaces; without the property the array stays null and
        // the hooks skip it.
        var connectedRoomsValue = desc.GetProperty("connectedRooms");
        if (connectedRoomsValue != null)
            RoomsConnectedToSwitch = connectedRoomsValue.Split(' ');
    }

    protected override void AfterTurnedOn()
    {
        var r = FindMyRoom();
        r?.SetState(ItemState.LightsOn);

        // Ids that Find does not resolve to a Room are skipped by the null-conditional call.
        if (RoomsConnectedToSwitch is not null and not { Length: 0 })
            foreach (var roomId in RoomsConnectedToSwitch)
                GameState.Find<Room>(roomId)?.SetState(ItemState.LightsOn);
    }

    protected override void AfterTurnedOff()
    {
        var r = FindMyRoom();
        r?.UnsetState(ItemState.LightsOn);

        if (RoomsConnectedToSwitch is not null and not { Length: 0})
            foreach (var roomId in RoomsConnectedToSwitch)
                GameState.Find<Room>(roomId)?.UnsetState(ItemState.LightsOn);
    }

    /// <summary>
    /// Walks up the Container chain until it meets a Room or runs out: a switch on a panel inside a
    /// kitchen yields the kitchen, and one with no Room above it yields null.
    /// </summary>
    Room FindMyRoom()
    {
        var p = Container;
        while (p is not null and not Room)
            p = p.Container;
        
        return p as Room;
    }
}

public class Wearable : Item
{
    public Wearable(string internalId)
        : base(internalId)
    {
        Flags |= ItemFlags.Wearable;
    }

    #region Item events

    protected override bool OnWear()
    {
        Wear();
        return true;
    }

    protected override bool OnTakeOff()
    {
        TakeOff();
        return true;
    }

    #endregion

    #region Interface

    public void Wear()
    {
        if (!GameState.Player.IsWorn(this))
        {
            // WearableWorn runs only when the player's Wear reports success, so a refused wear
            // prints no put-on message.
            if (GameState.Player.Wear(this))
                WearableWorn();
        }
        else
            Say($"You are already wearing {TheDesc}!");
    }

    public void TakeOff()
    {
        if (GameState.Player.IsWorn(this))
        {
            GameState.Player.TakeOff(this);
            WearableTakenOff();
        }
        else
            Say($"You are not wearing {TheDesc}!");
    }

    #endregion

    #region Events

    protected virtual void WearableWorn()
    {
        Say($"You put on {TheDesc}.");
    }

    protected virtual void WearableTakenOff()
    {
        Say($"You take {TheDesc} off.");
    }

    #endregion

    #region Item

    protected override void ItemDropped()
    {
        // A worn item is taken off, with its message, before the base drop handling runs.
        if (GameState.Player.IsWorn(this))
            TakeOff();

        base.ItemDropped();
    }

    #endregion
}
