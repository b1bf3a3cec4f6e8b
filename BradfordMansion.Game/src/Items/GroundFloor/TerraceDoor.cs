/*
 * Defines the white terrace door, locked at start and keyed by name to the terrace key. Opening,
 * unlocking, looking at or examining it while it is still locked sets TriedToGoOutside, which
 * records that the player has tried the way out. Unlocking with an item also awards a one-time
 * score.
 */
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Items.GroundFloor;

[Words("terrace,door")]
public class TerraceDoor : Door
{
    public TerraceDoor() : base("TerraceDoor")
    {
        ShortDescription = "terrace door";
        LongDescription =
            @"A door with a window. It is painted white. Through the window you can see the
garden, that stretches behind the mansion.";

        IsLockable();
        IsClosed();
        IsLocked();
        // MyKey takes the key's class name as a string, and nameof keeps that string in step with
        // the class name.
        MyKey = nameof(SecondFloor.TerraceKey);
    }

    protected override bool OnOpen()
    {
        if (HasState(ItemState.Locked))
        {
            GameState.SetGameFlag("TriedToGoOutside");
        }

        return base.OnOpen();
    }

    protected override bool OnUnlock()
    {
        if (HasState(ItemState.Locked))
        {
            GameState.SetGameFlag("TriedToGoOutside");
        }

        return base.OnUnlock();
    }

    protected override bool OnLookAt()
    {
        if (HasState(ItemState.Locked))
        {
            GameState.SetGameFlag("TriedToGoOutside");
        }

        return base.OnLookAt();
    }

    protected override bool OnExamine()
    {
        if (HasState(ItemState.Locked))
        {
            GameState.SetGameFlag("TriedToGoOutside");
        }

        return base.OnExamine();
    }

    protected override bool OnUnlockWith(Item withObject)
    {
        // The flag is set before the base call, while the door is still locked.
        if (HasState(ItemState.Locked))
        {
            GameState.SetGameFlag("TriedToGoOutside");
        }
        
        bool unlocked = base.OnUnlockWith(withObject);

        // All three checks apply: the base result, the door actually being unlocked afterwards,
        // and TerraceUnlocked not yet set. So the 3 points are granted once, even if the door is
        // locked and unlocked again.
        if (unlocked && !HasState(ItemState.Locked) && !GameState.HasGameFlag("TerraceUnlocked"))
        {
            GameState.SetGameFlag("TerraceUnlocked");
            GameState.AddScore(3);
        }

        return unlocked;
    }
}
