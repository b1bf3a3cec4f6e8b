/*
 * Holds the noun and adjective word ids an item answers to, and tests a parsed phrase against
 * them. The noun must be among Nouns, and every given adjective among Adjectives.
 */
using System;
using System.Collections.Generic;

namespace StorytellerEngine.GameEntities
{
	public struct ItemWords
	{
		public int[] Nouns { get; }
		public int[] Adjectives { get; }

		public ItemWords(int[] nouns, int[] adjectives)
		{
			this.Nouns = nouns;
			this.Adjectives = adjectives;
		}

		public bool Matches(int noun, IEnumerable<int> adjectives)
		{
			if (Nouns == null) return false;
			if (Array.IndexOf(Nouns, noun) > -1)
			{
				foreach (var adjective in adjectives)
				{
					if (Array.IndexOf(Adjectives, adjective) == -1) return false;
				}
				return true;
			}

			return false;
		}
	}
}
