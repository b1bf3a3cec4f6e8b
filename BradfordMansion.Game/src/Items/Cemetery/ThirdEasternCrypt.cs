/*
 * Declares a crypt plaque with its own parser words, short name, and read text of one inscription
 * and an epitaph. Open and force refusals come from the crypt base.
 */
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Items.Cemetery;

[Words("third eastern marble funerary, crypt plaque recess")]
public class ThirdEasternCrypt : Crypt
{
    public ThirdEasternCrypt() : base("ThirdEasternCrypt")
    {
        ShortDescription = "third eastern crypt";
        ReadDescription = "{white}Deacon Bradford{}\r\n$\r\n{yellow}1954 - 1956{}\r\n\r\nMay his young spirit live forever.";
    }
}
