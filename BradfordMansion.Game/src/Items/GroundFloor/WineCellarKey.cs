/*
 * Declares the brass wine cellar key, worth one point when picked up. It has no behaviour beyond
 * its words and descriptions.
 */
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Items.GroundFloor;

[Words("wine cellar brass,key")]
public class WineCellarKey : Key
{
    public WineCellarKey() : base("WineCellarKey")
    {
        ShortDescription = "wine cellar key";
        LongDescription = "A brass key with the words {white}wine cellar{} engraved into it.";

        ScoreForPickingUp = 1;
    }
}
