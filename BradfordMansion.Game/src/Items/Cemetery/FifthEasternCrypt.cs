/*
 * Declares one crypt plaque with its own parser words, short name and read text. Opening and
 * forcing replies come from the shared crypt base.
 */
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Items.Cemetery;

[Words("fifth eastern marble funerary, crypt plaque recess")]
public class FifthEasternCrypt : Crypt
{
    public FifthEasternCrypt() : base("FifthEasternCrypt")
    {
        ShortDescription = "fifth eastern crypt";
        ReadDescription = "{white}Freddy Bradford{}\r\n$\r\n{yellow}1937 - 2018{}\r\n\r\n";
    }
}
