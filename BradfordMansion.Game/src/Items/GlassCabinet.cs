/*
 * A display cabinet that starts closed and locked and refuses to open while the Locked state
 * remains.
 */
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Items;

[Words("wood wooden glass display, cabinet")]
public class GlassCabinet : Container {
    public GlassCabinet() : base(nameof(GlassCabinet)) {
        ShortDescription = "glass cabinet";
        LongDescription = "The display cabinet is made of a light wood variant, probably pine. The inside\r\n" +
				"\t\t\t\tis covered in red felt. The top is made of glass, to allow the viewer to observe any items\r\n" +
				"\t\t\t\tthat might be on display.";
        // Transparent means its contents can presumably be seen while closed; Closable and
        // Lockable allow the Closed and Locked states set below.
        Flags = ItemFlags.InContainer | ItemFlags.Closable | ItemFlags.Lockable | ItemFlags.Transparent | ItemFlags.Prembeable;
        State = ItemState.Closed | ItemState.Locked;
    }
    /// <summary>
    /// While Locked, opening prints a hint about lubricating and returns true without calling
    /// base.OnOpen, so the cabinet stays closed. Once Locked is cleared, the normal open runs.
    /// </summary>
    protected override bool OnOpen() {
        if(HasState(ItemState.Locked)) {
            Say(@"You try to open the glass cabinet, but the hinges are really stuck. 
                    No amount of force seems to be enough to open it. Maybe lubricating would help?");
            return true;
        }
        return base.OnOpen();
    }
}
