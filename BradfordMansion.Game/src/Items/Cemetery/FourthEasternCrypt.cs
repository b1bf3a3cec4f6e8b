/*
 * Declares a crypt plaque whose read text lists two inscriptions, each with a name line and a year
 * line. Opening and forcing are refused by the shared crypt base.
 */
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Items.Cemetery;

[Words("fourth eastern marble funerary, crypt plaque recess")]
public class FourthEasternCrypt : Crypt
{
    public FourthEasternCrypt() : base("FourthEasternCrypt")
    {
        ShortDescription = "fourth eastern crypt";
        ReadDescription = "{white}Meredith Bradford{}\r\n$\r\n{yellow}1934 - 1999{}\r\n\r\n{white}Zachary Bradford{}\r\n$\r\n{yellow}1928 - 2001{}\r\n\r\n";
    }
}
