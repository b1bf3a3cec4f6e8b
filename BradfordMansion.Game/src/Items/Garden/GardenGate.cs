/*
 * Defines the garden gate as a closed, locked door opened by the garden gate key. Opening,
 * unlocking, unlocking with an item, looking at or examining it each set the FoundGardenGate game
 * flag before handing off to the base door behaviour. The flag therefore records that the player
 * has met the gate, whether or not the action succeeds.
 */
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Items.Garden;

[Words("tall green garden,gate")]
public class GardenGate : Door
{
    public GardenGate() : base("GardenGate")
    {
        ShortDescription = "garden gate";
        LongDescription = "A tall green gate that leads stands between the Bradford gardens and the cemerary.";

        // The closed and locked states are set at construction, so the key must be used before the
        // gate opens.
        IsClosed();
        IsLockable();
        IsLocked();
        SetMyKey<GardenGateKey>();
    }

    protected override bool OnOpen()
    {
        GameState.SetGameFlag("FoundGardenGate");
        return base.OnOpen();
    }
    
    protected override bool OnUnlock()
    {
        GameState.SetGameFlag("FoundGardenGate");
        return base.OnUnlock();
    }
    
    protected override bool OnUnlockWith(Item withObject)
    {
        GameState.SetGameFlag("FoundGardenGate");
        return base.OnUnlockWith(withObject);
    }
    
    protected override bool OnLookAt()
    {
        GameState.SetGameFlag("FoundGardenGate");
        return base.OnLookAt();
    }
    
    protected override bool OnExamine()
    {
        GameState.SetGameFlag("FoundGardenGate");
        return base.OnExamine();
    }
}
