/*
 * Declares the small copper key named as the shed door's key. It carries no behaviour beyond its
 * words and descriptions.
 */
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Items.Garden;

[Words("small copper, key")]
public class ShedDoorKey : Key
{
    public ShedDoorKey() : base("ShedDoorKey")
    {
        ShortDescription = "small copper key";
        LongDescription = "A small copper key, very shiny.";
    }
}
