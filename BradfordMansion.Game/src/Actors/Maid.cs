/*
 * A wandering maid actor limited to nine listed rooms: when idle she randomly picks one of three
 * cleaning messages or stays silent, takes a silver medal by awarding score, removing it and
 * setting a flag, and refuses the dirty medal with her own reply.
 */
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;
using BradfordMansion.Game.Items.SecondFloor;
namespace BradfordMansion.Game.Actors;

[Words("maid")]
public class Maid : WanderingActor
{
	public Maid() : base("Maid")
	{
		ShortDescription = "maid";
		LongDescription = @"The maid is dressed in black with white cloth in front and a white little
				cloth hat. She looks middle aged, and there is something sad about her looks.";

		// The rooms are added before StartWandering is called, so the list is filled when
		// wandering begins.
		AllowedLocations.Add("Foyer");
		AllowedLocations.Add("Kitchen");
		AllowedLocations.Add("DiningHall");
		AllowedLocations.Add("GreatHall");
		AllowedLocations.Add("SittingRoom");
		AllowedLocations.Add("Library");
		AllowedLocations.Add("Salon");
		AllowedLocations.Add("Terrace");
		AllowedLocations.Add("Workshop");

		StartWandering();
	}

	public override void OnIdle()
	{
		// n runs 0–99; each quarter picks a message, so 75 and above says nothing.
		int n = GameState.Random.Next(100);
		if (n < 25)
		{
			Say("The maid mops the floor.");
		}
		else if (n < 50)
		{
			Say("The maid sweeps the floor.");
		}
		else if (n < 75)
		{
			Say("The maid cleans some dust.");
		}
	}

	public override void Accept(Item item)
	{
		// Only the silver medal triggers score, removal and the flag here.
		if (item is SilverMedal medal)
		{
			SayAsActor("Oh, thank you very much! I have been looking for this medal!");
			GameState.AddScore(2);
			GameState.RemoveItem(medal);
			GameState.SetGameFlag("SilverMedalGiven");
		}
	}

	public override bool CanAccept(Item item)
	{
		if (item is SilverMedal)
		{
			return true;
		}
		return base.CanAccept(item);
	}

	public override void Refuse(Item item)
	{
		// The dirty medal gets its own reply; other items go to the base refusal.
		if (item is DirtySilverMedal)
		{
			SayAsActor(@"It looks similar to the medal I have lost, but this one is so much more
dirtier than mine was! I do not want this!");
			return;
		}
		
		base.Refuse(item);
	}
}
