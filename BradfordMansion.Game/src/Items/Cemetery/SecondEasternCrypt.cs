/*
 * Declares a crypt plaque whose read text lists two inscriptions, each with a name line and a year
 * line. Opening and forcing are refused by the shared crypt base.
 */
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Items.Cemetery;

[Words("second eastern marble funerary, crypt plaque recess")]
public class SecondEasternCrypt : Crypt
{
    public SecondEasternCrypt() : base("SecondEasternCrypt")
    {
        ShortDescription = "second eastern crypt";
        ReadDescription = "{white}Alistair Bradford{}\r\n$\r\n{yellow}1952 - 2008{}\r\n\r\n{white}Belle Bradford{}\r\n$\r\n{yellow}1953 - 2012{}\r\n\r\n";
    }
}
