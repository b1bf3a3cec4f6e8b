/*
 * Defines the one crypt that can be forced open, and only with the crowbar on a second attempt.
 * Forcing runs as a three-step sequence on two item flags. The first attempt sets TriedForcing and
 * refuses. The second sets ForcedOpen, opens the hidden inner container, and mentions the key and
 * note if the key still lies inside. Later attempts only report that it is open. ForceWith is
 * public so the crowbar's use-on handler reaches the same path.
 */
using BradfordMansion.Game.Items.Garden;
using BradfordMansion.Game.Items.SecondFloor;
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Items.Cemetery;

[Words("fifth northern marble funerary, crypt plaque recess")]
public class FifthNorthernCrypt : Crypt
{
    public FifthNorthernCrypt() : base("FifthNorthernCrypt")
    {
        ShortDescription = "fifth northern crypt";

        LongDescription =
            @"A white marble plaque is used to cover the funerary recess, which
contains the remains of a Bradford ancestor. There is some text on the plaque. There is also a funerary
bouquet in front of this crypt.";

        ReadDescription = "{white}William Bradford II{}\r\n$\r\n{yellow}1975 - 2019{}\r\n\r\nMay he rest in peace.";
    }

    protected override bool OnForceWith(Item item)
    {
        // ForceWith returns false for anything but a crowbar, so other items fall through to the
        // base refusal text.
        if (ForceWith(item))
        {
            return true;
        }
        
        return base.OnForceWith(item);
    }

    public bool ForceWith(Item item)
    {
        if (item is Crowbar)
        {
            // Checked first, so after the crypt is opened, repeated forcing never re-runs the
            // reveal or prints the refusal.
            if (HasItemFlag("ForcedOpen"))
            {
                Say("It is already open.");
            }
            else if (HasItemFlag("TriedForcing"))
            {
                Say(@"You try forcing the marble plaque with the crowbar and succeed. Behind the plaque
is just an empty space, no casket, no urn, nothing. Which is very strange.");
                SetItemFlag("ForcedOpen");

                MasterBedroomKey key = GameState.Find<MasterBedroomKey>();

                // The note is looked up by internal id, while the key and the inner container are
                // looked up by type.
                ReadableProp note = GameState.Find<ReadableProp>("CryptNote");
                Item fifthNorthernCryptInside = GameState.Find<FifthNorthernCryptInside>();
                // Clearing Closed on the hidden container exposes its contents. The crypt itself
                // only records the ForcedOpen flag.
                fifthNorthernCryptInside.UnsetState(ItemState.Closed);
                // The reveal line appears only while the key is still in the hidden container. The
                // note is named in it without its own location check.
                if (key.Container == fifthNorthernCryptInside)
                {
                    Say($"On closer inspection you notice {key.ADesc} and {note.TheDesc} inside the crypt.");
                }
            }
            else
            {
                Say(@"While we generally do not support grave robbing, in this case I do hope you 
						have a valid reason to force open this crypt! I will stop you this once, but
						if you tell me one more time to force this crypt, I will let you.");
                
                // Setting the flag here means the very next crowbar attempt succeeds.
                SetItemFlag("TriedForcing");
            }

            return true;
        }

        return false;
    }
}
