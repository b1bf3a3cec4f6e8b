/*
 * Declares a crypt plaque with its own parser words, short name, and read text of one inscription
 * followed by an epitaph line. It keeps the base long description and the base refusals to open or
 * force.
 */
using BradfordMansion.Game.Items.Garden;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Items.Cemetery;

[Words("first northern marble funerary, crypt plaque recess")]
public class FirstNorthernCrypt : Crypt
{
    public FirstNorthernCrypt() : base("FirstNorthernCrypt")
    {
        ShortDescription = "first northern crypt";
        ReadDescription = "{white}Matthew Bradford{}\r\n$\r\n{yellow}1911 - 1944{}\r\n$\r\nDied in the service of his country in France.";
    }
}
