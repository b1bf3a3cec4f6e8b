/*
 * Defines the fourth southern crypt, whose read text holds a single entry in the same brace-marker
 * format as its siblings.
 */
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Items.Cemetery;

[Words("fourth southern marble funerary, crypt plaque recess")]
public class FourthSouthernCrypt : Crypt
{
    public FourthSouthernCrypt() : base(nameof(FourthSouthernCrypt))
    {
        ShortDescription = "fourth southern crypt";

        ReadDescription = @"{white}Barnaby Bradford{}
$
{yellow}1863 - 2017{}

";
    }
}
