/*
 * Declares one crypt plaque with its own parser words, short name, and read text of one
 * inscription and an epitaph. Open and force refusals come from the shared crypt base.
 */
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Items.Cemetery;

[Words("first eastern marble funerary, crypt plaque recess")]
public class FirstEasternCrypt : Crypt
{
    public FirstEasternCrypt() : base("FirstEasternCrypt")
    {
        ShortDescription = "first eastern crypt";
        ReadDescription = "{white}Myla Bradford{}\r\n$\r\n{yellow}1932 - 2010{}\r\n\r\nAunt Myla was the kindest person we knew.";
    }
}
