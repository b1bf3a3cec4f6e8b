/*
 * Defines the butler actor, whose behaviour hangs on the item flags Drunk and Drugged. Accept
 * takes a glass of plain or drugged wine, swaps it for the empty WineGlass and arms a trigger. The
 * matching OnEvent case later either clears Drunk, or sets Drugged together with the
 * ButlerIsAsleep game flag. Once Drugged is set, the descriptions, idle lines and both talk
 * handlers switch to their sleeping variants.
 */
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;
using StorytellerEngine.Utils;
using GroundFloor = BradfordMansion.Game.Items.GroundFloor;

namespace BradfordMansion.Game.Actors;

[Words("sleeping,butler")]
public class Butler : Actor
{
    public Butler() : base(nameof(Butler))
    {
        ShortDescription = "butler";
    }

    public override string GetLongDescription()
    {
        if (HasItemFlag("Drugged"))
        {
            return @"The butler is laying on the floor and seems to be sleeping at the moment. There is a
smell of alcohol on the breath.";
        }

        return @"The butler of Bradford Mansion instantly recognizable from the white shirt
and black dress he is wearing. He is oldish and baldish with gray hair. His nose has a reddish tint to it - and 
do you smell alcohol on the breath? You are not sure.";
    }

    public override string GetShortDescription()
    {
        if (HasItemFlag("Drugged"))
        {
            return "sleeping " + ShortDescription;
        }

        return base.GetShortDescription();
    }

    public override void OnIdle()
    {
        if (HasItemFlag("Drugged"))
        {
            // Next(100) yields 0 to 99, so values 0 to 39 snore, about two idle turns in five.
            if (GameState.Random.Next(100) < 40)
            {
                Say(TheDesc.Capitalize() + " is snoaring loudly.");
            }
        }
        else if (!HasItemFlag("ButlerTalkHint"))
        {
            // Setting the flag here means the talk hint appears only on the first idle turn while
            // awake.
            SetItemFlag("ButlerTalkHint");

            Say("You might want to {yellow}talk to " + TheDesc +
                "{}, maybe he has something interesting to say?");
        }
        else
        {
            // With n from 0 to 99, values 0-29 look at you, 30-59 observe, 60-79 yawn, and 80-99
            // print nothing, which is one idle turn in five.
            var n = GameState.Random.Next(100);

            if (n < 30)
            {
                Say(TheDesc.Capitalize() + " is looking at you.");
            }
            else if (n < 60)
            {
                Say(TheDesc.Capitalize() + " narrows his eyes and is observing your every move.");
            }
            else if (n < 80)
            {
                Say(TheDesc.Capitalize() + " yawns in boredom.");
            }
        }

        base.OnIdle();
    }

    public override bool CanAccept(Item item)
    {
        if (item is GroundFloor.WineGlassWithWine or GroundFloor.WineGlassWithDruggedWine)
        {
            return true;
        }

        return base.CanAccept(item);
    }

    protected override void OnEvent(string name)
    {
        switch (name)
        {
            // Fires from the trigger armed in Accept, and clearing the flag lets the butler take
            // another glass.
            case "Drunk":
                UnsetItemFlag("Drunk");
                break;

            // Armed by the drugged-wine branch of Accept; after this, every flag check in the
            // class takes the sleeping path.
            case "Drugged":
                SayAsActor("Ooh, I feel very sleepy suddenly.");
                Say(TheDesc.Capitalize() + " falls to the floor and starts snoaring.");
                SetItemFlag("Drugged");
                GameState.SetGameFlag("ButlerIsAsleep");
                break;

            default:
                base.OnEvent(name);
                break;
        }
    }

    protected override bool OnTalkTo()
    {
        if (HasItemFlag("Drugged"))
        {
            SayAsActor("Zzzzz...");
            return true;
        }

        return base.OnTalkTo();
    }

    protected override bool OnTalkWith()
    {
        if (HasItemFlag("Drugged"))
        {
            SayAsActor("Zzzzz...");
            return true;
        }

        return base.OnTalkWith();
    }

    public override void Accept(Item item)
    {
        if (item is GroundFloor.WineGlassWithWine wineGlass)
        {
            // Drunk blocks a second glass until the 'Drunk' trigger fires and OnEvent clears it.
            if (HasItemFlag("Drunk"))
            {
                SayAsActor("I am sorry sir, but I cannot drink again just yet. You just offered me a drink!");
            }
            else
            {
                SayAsActor("Oh thank you sir, you are most kind. I like this wine very much.");
                Say(TheDesc.Capitalize() + " drinks the wine, then hands the wine glass back to you.");
                GameState.SwapItems(wineGlass, GameState.Find<GroundFloor.WineGlass>());
                // Arms the 'Drunk' event that OnEvent handles, with a count of 20.
                SetTrigger("Drunk", 20);
                SetItemFlag("Drunk");
            }
        }
        else if (item is GroundFloor.WineGlassWithDruggedWine druggedWineGlass)
        {
            if (HasItemFlag("Drunk"))
            {
                SayAsActor("I am sorry sir, but I cannot drink again just yet. You just offered me a drink!");
            }
            else
            {
                SayAsActor("Oh thank you sir, you are most kind. I like this wine very much.");
                Say(TheDesc.Capitalize() + " drinks the wine.");
                GameState.SwapItems(druggedWineGlass, GameState.Find<GroundFloor.WineGlass>());
                // Unlike the plain-wine branch, the empty glass is then added to the butler's own
                // contents instead of being described as handed back.
                AddContent(GameState.Find<GroundFloor.WineGlass>());
                // The 'Drugged' event gets a count of 3 rather than 20. No 'Drunk' trigger is
                // armed here, so nothing in this class clears Drunk afterwards and later glasses
                // get the refusal line.
                SetTrigger("Drugged", 3);
                SetItemFlag("Drunk");
            }
        }
    }
}
