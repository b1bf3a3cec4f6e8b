/*
 * An ivory key whose base name matches TowerDoor's MyKey string. It scores one point when picked
 * up and, like TerraceKey, calls MakeAutoUnlockerAfterExamined.
 */
using StorytellerEngine.GameLibrary.DSL;
using StorytellerEngine.GameEntities;

namespace BradfordMansion.Game.Items.SecondFloor;

[Words("small ivory tower,key")]
public class TowerKey : Key
{
	public TowerKey() : base("TowerKey")
    {
		this.ShortDescription = "small ivory key";
		this.LongDescription = @"A small ivory key. As you look more closely, there seems to be a small image
etched into the key. It looks like tall structure, maybe a tower?";
		this.ScoreForPickingUp = 1;
		this.MakeAutoUnlockerAfterExamined();
	}
}
