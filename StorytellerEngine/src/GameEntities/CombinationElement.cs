/*
 * One step of a dial combination: the turn direction and the number to stop at. Dial matches the
 * steps in order.
 */
namespace StorytellerEngine.GameEntities
{
	public class CombinationElement
	{
		public DialDirection Direction { get; set; }

		public int Number { get; set; }

		public CombinationElement(DialDirection direction, int number)
		{
			this.Direction = direction;
			this.Number = number;
		}
	}
}
