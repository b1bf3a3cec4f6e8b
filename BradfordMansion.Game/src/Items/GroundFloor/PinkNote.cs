/*
 * A readable pink post-it prop whose text asks the reader not to take books from the library. Its
 * constructor also adds the InContainer item flag.
 */
using StorytellerEngine.GameLibrary.DSL;
using StorytellerEngine.GameEntities;

namespace BradfordMansion.Game.Items.GroundFloor;

[Words("pink post-it,note")]
public class PinkNote : ReadableProp
{
	public PinkNote() : base("PinkNote")
    {
		this.ShortDescription = "pink post-it note";
		this.LongDescription = @"A pink post-it note with something written on it.";
		this.ReadDescription = @"""Please don't take books out of the library! Thank you! /Lord Bradford""";
		Flags |= ItemFlags.InContainer;
	}
}
