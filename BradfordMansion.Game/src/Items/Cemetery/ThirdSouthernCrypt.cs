/*
 * Defines the third southern crypt, a Crypt subclass with its own ordinal word, short description
 * and single-entry read text.
 */
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Items.Cemetery;

[Words("third southern marble funerary, crypt plaque recess")]
public class ThirdSouthernCrypt : Crypt
{
    public ThirdSouthernCrypt() : base(nameof(ThirdSouthernCrypt))
    {
        ShortDescription = "third southern crypt";

        ReadDescription = @"{white}Aleena Bradford{}
$
{yellow}1873 - ????{}

";
    }
}
