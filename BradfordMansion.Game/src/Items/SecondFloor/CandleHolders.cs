/*
 * Models the sconce combination lock. Ten pullable candle sconces share BaseCandleHolder, and
 * every pull or push re-reads all ten Pulled states. The passage opens only on one pattern and
 * closes again as soon as the pattern is broken. The SecretPassageOpened flag and the Open state
 * of SecretPassageProp are kept in step. EmptyHole stands in the fourth slot until
 * BrokenCandleHolder swaps FourthCandleHolder in.
 */
using BradfordMansion.Game.Rooms.SecondFloor;
using StorytellerEngine.Utils;
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;

using static StorytellerEngine.GameLibrary.DSL.RoomDSL;
namespace BradfordMansion.Game.Items.SecondFloor;

/// <summary>
/// Shared base for the ten sconces: gives them a common description and runs the combination check
/// after every pull or push.
/// </summary>
public abstract class BaseCandleHolder : Pullable {
    public BaseCandleHolder(string internalId) : base(internalId) {
        LongDescription = @"A shiny brass candle sconce that is attached to the wall.
It looks like an antique and as far as you recognize it is done in victorian style. As you examine
the base, it looks as if the sconce can moved around it's socket. (maybe try to {yellow}push{} or {yellow}pull{}
the sconce?)";
    }

    /// <summary>
    /// Adds a line to the description while this sconce is in the Pulled state.
    /// </summary>
    public override string GetLongDescription() {
        var ld = base.GetLongDescription();
        if(HasState(ItemState.Pulled)) {
            ld += $"\n$\n{TheDesc.Capitalize()} seems to be pulled out from its original place.";
        }
        return ld;
    }

    /// <summary>
    /// The check runs inside the after-hooks, so it needs the Pulled state to already show the new
    /// position.
    /// </summary>
    protected override void AfterPulled() {
        CheckCombination();
        base.AfterPulled();
    }

    protected override void AfterPushed() {
        CheckCombination();
        base.AfterPushed();
    }

    /// <summary>
    /// Collects the states of all ten sconces by type through GameState.Find, wherever the player
    /// is, so a move on any sconce re-evaluates the whole row.
    /// </summary>
    void CheckCombination() {
        var pulled = new bool[] { 
            GameState.Find<FirstCandleHolder>().HasState(ItemState.Pulled), 
            GameState.Find<SecondCandleHolder>().HasState(ItemState.Pulled),
            GameState.Find<ThirdCandleHolder>().HasState(ItemState.Pulled),
            GameState.Find<FourthCandleHolder>().HasState(ItemState.Pulled),
            GameState.Find<FifthCandleHolder>().HasState(ItemState.Pulled),
            GameState.Find<SixthCandleHolder>().HasState(ItemState.Pulled),
            GameState.Find<SeventhCandleHolder>().HasState(ItemState.Pulled),
            GameState.Find<EighthCandleHolder>().HasState(ItemState.Pulled),
            GameState.Find<NinthCandleHolder>().HasState(ItemState.Pulled),
            GameState.Find<TenthCandleHolder>().HasState(ItemState.Pulled),
        };
        // The flag tells whether the passage is currently open, so the check only acts when the
        // open or closed state changes.
        var passageOpen = GameState.HasGameFlag("SecretPassageOpened");
        // The code opens only when sconces 2, 4, 8 and 9 are pulled and the rest are not; for
        // example, pulling 2, 4, 8 and then 9 makes the fourth pull complete it.
        var correct = !pulled[0] && pulled[1] && !pulled[2] && pulled[3] && !pulled[4] && !pulled[5] && !pulled[6] && pulled[7] && pulled[8] && !pulled[9];
        // Open with a wrong pattern closes the passage. Closed with the right pattern opens it.
        // Open with the right pattern needs no action.
        if(passageOpen && !correct) {
            Say("A wallpanel sides back in place, closing the secret passage.");
            GameState.UnsetGameFlag("SecretPassageOpened");
            GameState.Find<SecretPassageProp>().UnsetState(ItemState.Open);
        } else if (!passageOpen) {
            if (correct) {
                Say(@"There is a loud click from within the wall, and a wallpanel on the
western wall slides open, revealing a secret passage that leads west!");
                GameState.SetGameFlag("SecretPassageOpened");
                GameState.Find<SecretPassageProp>().SetState(ItemState.Open);
                // SecretPassageScore survives closing, so reopening the passage never scores the
                // two points twice.
                if (!GameState.HasGameFlag("SecretPassageScore")) {
                    GameState.SetGameFlag("SecretPassageScore");
                    GameState.AddScore(2);
                }
            }
        }
    }
}

[Words("first candle, holder sconce")]
public class FirstCandleHolder : BaseCandleHolder {
    public FirstCandleHolder() : base(nameof(FirstCandleHolder)) {
        ShortDescription = "first candle sconce";
    }
}

[Words("second candle, holder sconce")]
public class SecondCandleHolder : BaseCandleHolder {
    public SecondCandleHolder() : base(nameof(SecondCandleHolder)) {
        ShortDescription = "second candle sconce";
    }
}

[Words("third candle, holder sconce")]
public class ThirdCandleHolder : BaseCandleHolder {
    public ThirdCandleHolder() : base(nameof(ThirdCandleHolder)) {
        ShortDescription = "third candle sconce";
    }
}

/// <summary>
/// Placeholder in the fourth position until the broken sconce is attached.
/// </summary>
[Words("empty, hole")]
public class EmptyHole : Prop {
    public EmptyHole() : base(nameof(EmptyHole)) {
        ShortDescription = "empty hole";
        LongDescription = @"In between the third and fifth sconce there is just an empty
hole in the wall.";
    }
}

[Words("fourth candle, holder sconce")]
public class FourthCandleHolder : BaseCandleHolder {
    public FourthCandleHolder() : base(nameof(FourthCandleHolder)) {
        ShortDescription = "fourth candle sconce";
    }
}

[Words("fifth candle, holder sconce")]
public class FifthCandleHolder : BaseCandleHolder {
    public FifthCandleHolder() : base(nameof(FifthCandleHolder)) {
        ShortDescription = "fifth candle sconce";
    }
}

[Words("sixth candle, holder sconce")]
public class SixthCandleHolder : BaseCandleHolder {
    public SixthCandleHolder() : base(nameof(SixthCandleHolder)) {
        ShortDescription = "sixth candle sconce";
    }
}

[Words("seventh candle, holder sconce")]
public class SeventhCandleHolder : BaseCandleHolder {
    public SeventhCandleHolder() : base(nameof(SeventhCandleHolder)) {
        ShortDescription = "seventh candle sconce";
    }
}

[Words("eighth candle, holder sconce")]
public class EighthCandleHolder : BaseCandleHolder {
    public EighthCandleHolder() : base(nameof(EighthCandleHolder)) {
        ShortDescription = "eighth candle sconce";
    }
}

[Words("ninth candle, holder sconce")]
public class NinthCandleHolder : BaseCandleHolder {
    public NinthCandleHolder() : base(nameof(NinthCandleHolder)) {
        ShortDescription = "ninth candle sconce";
    }
}

[Words("tenth candle, holder sconce")]
public class TenthCandleHolder : BaseCandleHolder {
    public TenthCandleHolder() : base(nameof(TenthCandleHolder)) {
        ShortDescription = "tenth candle sconce";

    }
}
