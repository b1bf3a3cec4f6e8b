/*
 * The cleaned medal that ToothBrush.CleanMedal swaps in for the dirty medal. It has descriptions
 * only.
 */
using StorytellerEngine.GameLibrary.DSL;
using StorytellerEngine.GameEntities;

namespace BradfordMansion.Game.Items.SecondFloor;

[Words("shiny silver, medal")]
public class SilverMedal : Item
{
	public SilverMedal() : base("SilverMedal")
    {
		this.ShortDescription = "silver medal";
		this.LongDescription = @"A shiny silver medal. It has pictures of a tree on both sides.";
	}
}
