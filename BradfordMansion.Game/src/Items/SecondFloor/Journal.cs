/*
 * A book whose read text, the safe combination clues, stays hidden until it is warmed. Warmed is
 * called by the hair dryer: it sets the Hot item flag and schedules a CoolDown trigger with the
 * value 20. While the journal is Hot, read shows the base text; otherwise it prints an empty-page
 * message. The CoolDown event clears Hot, so the player must warm the journal again to reread it.
 */
using StorytellerEngine.GameLibrary.DSL;
using StorytellerEngine.GameEntities;

namespace BradfordMansion.Game.Items.SecondFloor;

[Words("journal")]
public class Journal : Book
{
	public Journal() : base("Journal")
	{
		this.ShortDescription = "journal";
		this.LongDescription = @"Judging from the cover, this looks to be a journal of some kind.
You might want to read it?";
		this.ReadDescription = @"After warming up the journal, the text becomes visible! It mostly just contains
the mumblings of an aristocrat, but the last entry is really interesting.

""I feel weak, and I think the sickness has overcome me finally. I look forward to parting with all this
earthly pain and agony.

I have put my will into the safe. I have set a combination, so only a select few can find it. In case you
are reading this and need access to my will, remember the following:

Find out when my great grandmother Hazel Scarlet was born. Forget the century, just take the last two numbers
from the birth year. Turn the dial left to this number.

Our family had a tragic death at the age of two. Again, just take the last two numbers of the year this family
member died. Turn right.

For the final left turn, look at the fifth eastern crypt in the mausoleum, birth year.""";
		this.ScoreForPickingUp = 2;
	}
	protected override bool OnRead()
	{
		if (HasItemFlag("Hot")) return base.OnRead();
		Say(@"That is strange, the journal seems to be empty. The pages look used though, so
this might be some sort of trick? Invisible ink? Who knows.");
		return true;
	}
	public void Warmed()
	{
		// Warming it while it is still Hot does not reschedule CoolDown. The text therefore
		// disappears when the first scheduled CoolDown fires.
		if (HasItemFlag("Hot"))
		{
			Say(@$"You blow even more hot air onto {TheDesc}, but nothing happens. It was already warm.");
			return;
		}
		SetItemFlag("Hot");
		SetTrigger("CoolDown", 20);
		Say(@$"You blow hot air onto {TheDesc}. The journal starts to warms up.
					You notice, that there now seems to be some sort of writing visible on the pages.");
	}
	protected override void OnEvent(string name)
	{
		if (name == "CoolDown")
		{
			UnsetItemFlag("Hot");
			return;
		}
		// Events other than CoolDown go to the base handler.
		base.OnEvent(name);
	}
}
