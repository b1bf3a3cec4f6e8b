/*
 * Declares the rusty key that the garden gate names as its key through SetMyKey. It has no
 * behaviour beyond its words and descriptions.
 */
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Items.Garden;
[Words("garden gate rusty iron,key")]
public class GardenGateKey : Key
{
    public GardenGateKey() : base ("GardenGateKey")
    {
        ShortDescription = "rusty iron key";
        LongDescription =
            "A rusty iron key that has the words {white}garden{} edged into it.";
    }
}
