/*
 * A prop opened by turning it left or right to numbers in a set order. OnTurnTo maps the left and
 * right helper words to a DialDirection and rejects settings outside the allowed range. It moves
 * NextCombination forward on a matching turn and resets it to 0 on any other. Once every step has
 * matched, OnUnlockedWithCombination runs.
 */
using StorytellerEngine.Parser.Dictionary;
using StorytellerEngine.Utils;

namespace StorytellerEngine.GameEntities
{
	public class Dial : Prop
	{
		public CombinationElement[] Combination { get; set; }

		/// <summary>
		/// Index of the next expected step. It equals Combination.Length once the combination is
		/// complete.
		/// </summary>
		public int NextCombination { get; set; }

		public int MinimumSetting { get; set;}

		public int MaximumSetting { get; set; }

		/// <summary>
		/// Settings from 1 to 100 are accepted by default.
		/// </summary>
		public Dial(string internalId) : base(internalId) 
		{
			MinimumSetting = 1;
			MaximumSetting = 100;
		}

		protected virtual void OnUnlockedWithCombination()
		{
			Say(TheDesc.Capitalize() + " makes a loud click.");
		}

		protected override bool OnTurn()
		{
			Say("To use the " + TheDesc + " you will need to turn if left or right to a certain number. For example, say {yellow}turn " + TheDesc + " left to 10{} in order to operate it.");
			return true;
		}

		/// <summary>
		/// Directions other than left and right go to the base handler.
		/// </summary>
		protected override bool OnTurnTo(int direction, int setting)
		{
			DialDirection dir = DialDirection.None;
			if (direction == HelperWords.Left)
			{
				dir = DialDirection.Left;
			}
			else if (direction == HelperWords.Right)
			{
				dir = DialDirection.Right;
			}
			else
			{
				return base.OnTurnTo(direction, setting);
			}

			if (setting < MinimumSetting)
			{
				Say($"{TheDesc.Capitalize()} cannot be set to lower than {MinimumSetting}.");
				return true;
			}
			if (setting > MaximumSetting)
			{
				Say($"{TheDesc.Capitalize()} cannot be set to higher than {MaximumSetting}.");
				return true;
			}

			Say($"You turn {TheDesc} {dir.ToString().ToLower()} to {setting}.");

			// Example: with Left 10 then Right 25, "left to 10" moves to 1 and "right to 25" moves
			// to 2, which unlocks. Any wrong turn resets to 0, even one that matches the first
			// step. After completion every further turn resets to 0, so entering the combination
			// again fires the hook again.
			if (NextCombination < Combination.Length && Combination[NextCombination].Direction == dir && Combination[NextCombination].Number == setting)
			{
				NextCombination++;
				if (NextCombination >= Combination.Length)
				{
					OnUnlockedWithCombination();
				}
			}
			else
			{
				NextCombination = 0;
			}

			return true;
		}
	}
}
