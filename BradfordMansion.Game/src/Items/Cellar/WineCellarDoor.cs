/*
 * Defines the locked wine cellar door, opened by the WineCellarKey, which awards 1 point the first
 * time it is actually unlocked.
 */
using StorytellerEngine.GameEntities;

namespace BradfordMansion.Game.Items.Cellar;

public class WineCellarDoor : Door
{
    public WineCellarDoor() : base(nameof(WineCellarDoor))
    {
        ShortDescription = "wine cellar door";
        LongDescription = "A thick wooden door that seems to lead to the wine cellar.";
        IsLockable();
        IsClosed();
        IsLocked();
        MyKey = nameof(GroundFloor.WineCellarKey);
    }

    protected override bool OnUnlockWith(Item withObject)
    {
        var result = base.OnUnlockWith(withObject);

        if (result)
        {
            // A true result only means the action was handled, so the state check makes sure the
            // door really is unlocked; the game flag limits the point to one award.
            if (!HasState(ItemState.Locked))
            {
                if (!GameState.HasGameFlag("WineCellarUnlocked"))
                {
                    GameState.SetGameFlag("WineCellarUnlocked");
                    GameState.AddScore(1);
                }
            }
        }

        return result;
    }
}
