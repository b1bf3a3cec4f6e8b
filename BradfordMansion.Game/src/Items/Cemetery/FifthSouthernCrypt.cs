/*
 * Defines the fifth southern crypt, one of the Crypt subclasses that differ only in ordinal words,
 * short description and read text.
 */
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Items.Cemetery;

[Words("fifth southern marble funerary, crypt plaque recess")]
public class FifthSouthernCrypt : Crypt
{
    public FifthSouthernCrypt() : base(nameof(FifthSouthernCrypt))
    {
        ShortDescription = "fifth southern crypt";

        ReadDescription = @"{white}Daniel Bradford{}
$
{yellow}1965 - 2012{}

";
    }
}
