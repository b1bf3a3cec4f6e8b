/*
 * A kitchen-floor trapdoor door that starts closed; nothing here makes it lockable.
 */
using BradfordMansion.Game;
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;
using static StorytellerEngine.GameLibrary.DSL.RoomDSL;
namespace BradfordMansion.Game.Items;

public class CellarTrapdoor : Door {
    public CellarTrapdoor() : base(nameof(CellarTrapdoor)) {
        ShortDescription = @"cellar trapdoor";
        LongDescription = @"A trapdoor that sits on the kitchen floor.";
        IsClosed();
    }
}
