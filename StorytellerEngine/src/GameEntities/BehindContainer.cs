namespace StorytellerEngine.GameEntities
{
	public class BehindContainer : Container
	{
		public BehindContainer(string internalId) : base(internalId)
		{
			Flags &= ~(ItemFlags.Silent | ItemFlags.InContainer); // We only want containers that are silent in the sense that we don't want the content be generally shown
			Flags |= ItemFlags.BehindContainer;
		}

		/// <summary>
		/// Returns false, so this container cannot be moved into another container.
		/// </summary>
		protected override bool CanMoveObjectIntoContainer(Container container, ItemState containedLocation)
		{
			return false;
		}
	}

	public class ComplexItem : Container
	{
		public ComplexItem(string internalId) : base(internalId)
		{
			// Assignment replaces every flag set by base constructors, leaving only InContainer.
			Flags = ItemFlags.InContainer;
			Flags &= ~ItemFlags.SilentContainer;
		}

		/// <summary>
		/// Nothing can ever be put in; ExplainWhyCannotAdd gives the reason.
		/// </summary>
		public override bool CanAddContent(Item item)
		{
			return false;
		}

		public override void ExplainWhyCannotAdd(Item item)
		{
			Say($"You have no idea how to put {item.TheDesc} into {TheDesc}.");
		}

		public override void DescribeContents(bool shouldAlsoDescribeIfEmpty = true)
		{
			base.DescribeContents(false); // Don't describe empty complex item. This will just confuse players.
		}
	}
}
