/*
 * Defines the first southern crypt. Like its siblings, it sets only the ordinal words, the short
 * description and the text read from its plaque.
 */
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Items.Cemetery;

[Words("first southern marble funerary, crypt plaque recess")]
public class FirstSouthernCrypt : Crypt
{
    public FirstSouthernCrypt() : base(nameof(FirstSouthernCrypt))
    {
        ShortDescription = "first southern crypt";

        ReadDescription = @"{white}Reginald Bradford{}
$
{yellow}1872 - 1948{}

{white}Elizabeth-Rose Bradford{}
$
{yellow}1881 - 1972{}

";
    }
}
