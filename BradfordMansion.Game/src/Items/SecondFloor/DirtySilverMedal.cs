/*
 * A dirty medal that becomes the silver medal once it is cleaned with the toothbrush. A plain
 * clean asks for a tool. Cleaning it with the toothbrush hands off to ToothBrush.CleanMedal, which
 * does the swap and the scoring.
 */
using StorytellerEngine.GameLibrary.DSL;
using StorytellerEngine.GameEntities;

namespace BradfordMansion.Game.Items.SecondFloor;

[Words("dirty silver, medal")]
public class DirtySilverMedal : Item
{
	public DirtySilverMedal() : base("DirtySilverMedal")
    {
		this.ShortDescription = "dirty silver medal";
		this.LongDescription = @"A medal that looks to be made of silver, but
it is very dirty. You cannot really make out what the image is on the medal.";
	}

	protected override bool OnClean()
	{
		Say($"What do you want to clean {TheDesc} with?");
		return true;
	}
	protected override bool OnCleanWith(Item indirectObject)
	{
		if (indirectObject is ToothBrush toothBrush)
		{
			toothBrush.CleanMedal(this);
			return true;
		}
		return base.OnCleanWith(indirectObject);
	}
}
