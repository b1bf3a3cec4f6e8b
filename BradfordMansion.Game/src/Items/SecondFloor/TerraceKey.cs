/*
 * A bronze terrace key that scores one point when picked up. Like TowerKey, its constructor also
 * calls MakeAutoUnlockerAfterExamined.
 */
using StorytellerEngine.GameLibrary.DSL;
using StorytellerEngine.GameEntities;

namespace BradfordMansion.Game.Items.SecondFloor;

[Words("small bronze terrace,key")]
public class TerraceKey : Key
{
	public TerraceKey() : base("TerraceKey")
    {
		this.ShortDescription = "small bronze key";
		this.LongDescription = @"A small bronze key that has a small tag attached, which reads {white}Terrace{} on it.";
		this.ScoreForPickingUp = 1;
		this.MakeAutoUnlockerAfterExamined();
	}
}
