/*
 * A wall-mounted dryer prop used to warm the journal. Plain use only prints a sound. Using it on
 * or with the journal calls Journal.Warmed, which makes the journal's text readable until it cools
 * down. Other targets fall back to the base handling.
 */
using StorytellerEngine.GameLibrary.DSL;
using StorytellerEngine.GameEntities;

namespace BradfordMansion.Game.Items.SecondFloor;

[Words("hair, dryer")]
public class Hairdryer : Prop
{
	public Hairdryer() : base("Hairdryer")
	{
		this.ShortDescription = "hair dryer";
		this.LongDescription = @"It is rather strange to see an industrial hair dryer in a
home but here we are. The hair dryer is fixed to the wall, waiting to blow hot air on whatever
you want to warm up!";
	}
	protected override bool OnUse()
	{
		Say("{yellow}Whoooooooooossh.{} Wow, that's instantly hot, a great dryer!");
		return true;
	}
	protected override bool OnUseOn(Item indirectObject)
	{
		if (indirectObject is Journal journal) { WarmJournal(journal); return true; }
		return base.OnUseOn(indirectObject);
	}
	protected override bool OnUseWith(Item indirectObject)
	{
		if (indirectObject is Journal journal) { WarmJournal(journal); return true; }
		return base.OnUseWith(indirectObject);
	}	
	private void WarmJournal(Journal journal)
	{
		journal.Warmed();
	}
}
