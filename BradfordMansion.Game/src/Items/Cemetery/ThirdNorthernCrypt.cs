/*
 * Declares a second blank crypt plaque. Its long and read text replace the base wording to say the
 * plaque has no inscription, and opening and forcing still fall to the shared refusal.
 */
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Items.Cemetery;

[Words("third northern marble funerary, crypt plaque recess")]
public class ThirdNorthernCrypt : Crypt
{
    public ThirdNorthernCrypt() : base("ThirdNorthernCrypt")
    {
        ShortDescription = "third northern crypt";
        LongDescription = @"A white marble plaque is used to cover the funerary recess. This plaque
has no text on it, so probably it is an empty chamber waiting for its occupant still.";
        ReadDescription = "The plaque has no text on it.";
    }
}
