/*
 * Defines the second southern crypt, whose read text lists two entries in the same brace-marker
 * format as the other crypts, sharing their marble, funerary and plaque words.
 */
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Items.Cemetery;

[Words("second southern marble funerary, crypt plaque recess")]
public class SecondSouthernCrypt : Crypt
{
    public SecondSouthernCrypt() : base(nameof(SecondSouthernCrypt))
    {
        ShortDescription = "second southern crypt";

        ReadDescription = @"{white}Elijah Bradford{}
$
{yellow}1840 - 1930{}

{white}Hattie Bradford{}
$
{yellow}1850 - 1932{}

";
    }
}
