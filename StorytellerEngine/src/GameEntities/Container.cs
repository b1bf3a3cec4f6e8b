/*
 * Holds items in Contents, and tags each item with a placement state (IsOn, IsIn, IsUnder,
 * IsBehind) taken from the container's flags or given by the caller. AddContent and RemoveContent
 * keep the list, the item's Container link and its placement state in step, then call overridable
 * hooks. Describe and DescribeContents list visible items grouped by placement. Open and close
 * honour the Closable and Locked states. Looking or searching under or behind marks hidden items
 * Found. Item ids are saved under "Contents". The small subclasses at the end only change flags to
 * pick the default placement.
 */
using StorytellerEngine.GameLibrary;
using StorytellerEngine.Utils;

namespace StorytellerEngine.GameEntities
{
	public class Container : Item
	{
		/// <summary>
		/// Null until the first AddContent, so readers check for null.
		/// </summary>
		public List<Item> Contents { get; set; }

		public Container(string internalId) : base(internalId)
		{
			// Replaces any flags set by the base constructor instead of adding to them.
			Flags = ItemFlags.Silent | ItemFlags.InContainer;
		}

		/// <summary>
		/// Later checks win: a container flagged both OnContainer and InContainer reads "in the
		/// box". With none of the four flags the result starts with a space.
		/// </summary>
		public string ContainedDescription
		{
			get
			{
				string containerDesc = "";
				if (this.HasFlag(ItemFlags.OnContainer))
				{
					containerDesc = "on";
				}

				if (this.HasFlag(ItemFlags.InContainer))
				{
					containerDesc = "in";
				}

				if (this.HasFlag(ItemFlags.BehindContainer))
				{
					containerDesc = "behind";
				}

				if (this.HasFlag(ItemFlags.UnderContainer))
				{
					containerDesc = "under";
				}

				return containerDesc + " " + TheDesc;
			}
		}

		/// <summary>
		/// Lists contents unless SilentContainer is set or nothing is visible. Otherwise a closed,
		/// closable container flagged AnnounceOpenClosed just says it is closed.
		/// </summary>
		public override void Describe(bool byVerb = false)
		{
			base.Describe(byVerb);

			if (!HasFlag(ItemFlags.SilentContainer) && CanSeeContent())
			{
				DescribeContents(true);
			}
			else if (HasFlag(ItemFlags.AnnounceOpenClosed) && HasFlag(ItemFlags.Closable) && HasState(ItemState.Closed))
			{
				Say(TheDesc.Capitalize() + " " + IsOrAre + " closed.");
			}
		}

		/// <summary>
		/// The default placement comes from the flags, checked in the order On, In, Behind, Under.
		/// That placement is described first, and only an In container may report "empty". The
		/// other placements follow and stay quiet when empty. If a subclass supplies
		/// ContainerDescription, the first call uses ItemState.None and all four placements still
		/// follow.
		/// </summary>
		public virtual void DescribeContents(bool shouldAlsoDescribeIfEmpty = true)
		{
			var positionsToDescribe = new List<ItemState>(new[]
			{
				ItemState.IsOn,
				ItemState.IsIn,
				ItemState.IsUnder,
				ItemState.IsBehind
			});
			
			Dictionary<ItemState, string> locationDescription = new Dictionary<ItemState, string>()
			{
				{ItemState.IsBehind, "Behind " + TheDesc + " you see"},
				{ItemState.IsUnder, "Under " + TheDesc + " you see"},
				{ItemState.IsIn, "In " + TheDesc + " you see"},
				{ItemState.IsOn, "On " + TheDesc + " you see"},
			};

			var containerDescription = ContainerDescription;
			bool stateIfEmpty = false;
			var defaultContentState = ItemState.None;
			if (containerDescription == null)
			{
				containerDescription = "You see";
				if (HasFlag(ItemFlags.OnContainer))
				{
					defaultContentState = ItemState.IsOn;
				}
				else if (HasFlag(ItemFlags.InContainer))
				{
					defaultContentState = ItemState.IsIn;
					stateIfEmpty = shouldAlsoDescribeIfEmpty;
				}
				else if (HasFlag(ItemFlags.BehindContainer))
				{
					defaultContentState = ItemState.IsBehind;
				}
				else if (HasFlag(ItemFlags.UnderContainer))
				{
					defaultContentState = ItemState.IsUnder;
				}

				if (locationDescription.ContainsKey(defaultContentState))
				{
					containerDescription = locationDescription[defaultContentState];
				}
			}

			DescribeContainedLocation(defaultContentState, containerDescription, stateIfEmpty);

			positionsToDescribe.Remove(defaultContentState);

			positionsToDescribe.ForEach(l => { DescribeContainedLocation(l, locationDescription[l], false); });
		}

		/// <summary>
		/// Two or more items are joined with commas and "and": three items on a table give "On the
		/// table you see a cup, a plate and a fork."
		/// </summary>
		protected void DescribeContainedLocation(ItemState containedLocation, string containerDescription, bool stateIfEmpty = false)
		{
			var contents = GetContents(containedLocation).ToArray();
			if (contents.Length == 0 && stateIfEmpty)
			{
				Say(TheDesc.Capitalize() + " " + IsOrAre + " empty.");
			}
			else if (contents.Length == 1)
			{
				GameContext.Instance.Engine.Say(containerDescription + " " + contents[0].ADesc + ".");
			}
			else if (contents.Length > 1)
			{
				var firstItems = string.Join(", ", contents.Take(contents.Length - 1).Select(a => a.ADesc));
				GameContext.Instance.Engine.Say($"{containerDescription} {firstItems} and {contents[contents.Length - 1].ADesc}.");
			}
		}

		/// <summary>
		/// Never returns actors or Silent items. When onlyVisibleItems is true, it also drops
		/// Secret items that are not yet Found.
		/// </summary>
		protected IEnumerable<Item> GetContents(ItemState containedLocations = ItemState.IsOn | ItemState.IsIn | ItemState.IsUnder | ItemState.IsBehind, bool onlyVisibleItems = true)
		{
			if (Contents == null)
			{
				return new Item[0];
			}

			var filteredContents = Contents.Where(c => !(c is Actor) && !c.HasFlag(ItemFlags.Silent) && c.HasState(containedLocations));
			if (onlyVisibleItems)
			{
				filteredContents = filteredContents.Where(c => !c.HasFlag(ItemFlags.Secret) || c.HasState(ItemState.Found));
			}

			return filteredContents;
		}

		/// <summary>
		/// Subclasses override this to replace the heading for the default placement.
		/// </summary>
		protected virtual string ContainerDescription => null;

		public bool Contains(Item item)
		{
			return Contents?.Contains(item) == true;
		}

		/// <summary>
		/// An item already held only gets its Container link set. Its placement is kept and no hook
		/// runs. A new item is first removed from its previous container, unless told not to, then
		/// gets a placement and fires AfterItemAdded.
		/// </summary>
		public virtual void AddContent(Item item, ItemState? containedLocation = null, bool removeFromPreviousLocation = true)
		{
			bool isNew = false;
			if (Contents == null)
			{
				Contents = new List<Item>();
			}

			if (!Contains(item))
			{
				if (removeFromPreviousLocation && item.Container != null && item.Container != this)
				{
					item.Container.RemoveContent(item);
				}

				Contents.Add(item);
				SetContainedLocation(item, containedLocation);
				isNew = true;
			}

			item.Container = this;
			if (isNew)
			{
				this.AfterItemAdded(item);
			}
		}

		/// <summary>
		/// RestoreItem uses this overload to add doors without detaching them from their previous
		/// container.
		/// </summary>
		public void AddContent(Item item, bool removeFromPreviousLocation)
		{
			AddContent(item, null, removeFromPreviousLocation);
		}

		/// <summary>
		/// Does nothing for items not held. Otherwise it clears all placement states and the item's
		/// Container link before the hook runs.
		/// </summary>
		public virtual void RemoveContent(Item item)
		{
			if (Contains(item))
			{
				Contents?.Remove(item);
				UnsetContainedLocation(item);
				item.Container = null;
				AfterItemRemoved(item);
			}
		}

		/// <summary>
		/// Order of the flag checks is In, On, Behind, Under. A container with none of these flags
		/// leaves an item with no placement state.
		/// </summary>
		private void SetContainedLocation(Item item, ItemState? containedLocation = null)
		{
			// Containers give precedence to their own flags. We cannot move the item on top of a Behind flag
			// conttainer, but if we want we can put the item into a normal container. The container should set
			// the mode we are trying to move the new item into.
			if (containedLocation.HasValue)
			{
				UnsetContainedLocation(item);
				item.SetState(containedLocation.Value);
				return;
			}

			// If none of we already have a containment location set, we have to set it now.
			if (item.HasState(ItemState.IsOn | ItemState.IsIn | ItemState.IsUnder | ItemState.IsBehind))
			{
				return;
			}
			
			if (HasFlag(ItemFlags.InContainer))
			{
				item.SetState(ItemState.IsIn);
				return;
			}

			if (HasFlag(ItemFlags.OnContainer))
			{
				item.SetState(ItemState.IsOn);
				return;
			}

			if (HasFlag(ItemFlags.BehindContainer))
			{
				item.SetState(ItemState.IsBehind);
				return;
			}

			if (HasFlag(ItemFlags.UnderContainer))
			{
				item.SetState(ItemState.IsUnder);
				return;
			}
		}

		private void UnsetContainedLocation(Item item)
		{
			item.UnsetState(ItemState.IsOn | ItemState.IsIn | ItemState.IsUnder | ItemState.IsBehind);
		}

		protected virtual void AfterItemAdded(Item item)
		{
		}

		protected virtual void AfterItemRemoved(Item item)
		{
		}

		/// <summary>
		/// Closed closable containers accept nothing, and items already held are never added twice.
		/// </summary>
		public virtual bool CanAddContent(Item item)
		{
			if (Contains(item))
			{
				// Already has it, so should not be added again.
				return false;
			}

			if (HasFlag(ItemFlags.Closable) && HasState(ItemState.Closed))
			{
				return false;
			}

			return true;
		}

		public virtual void ExplainWhyCannotAdd(Item item)
		{
			Say(TheDesc.Capitalize() + " is closed. Open it first.");
		}

		/// <summary>
		/// Unlike CanSeeContent, the Transparent flag does not help here: a closed closable
		/// container blocks removal.
		/// </summary>
		public virtual bool CanRemoveContent(Item item)
		{
			if (!Contents.Contains(item))
			{
				return false;
			}

			if (HasFlag(ItemFlags.Closable) && HasState(ItemState.Closed))
			{
				return false;
			}

			return true;
		}

		public virtual void ExplainWhyCannotRemove(Item item)
		{
			Say("You cannot currently reach " + item.TheDesc + ".");
		}

		/// <summary>
		/// An empty container counts as visible unless it is closed, so Describe can still report
		/// it empty. A filled one is visible if any single item passes the per-item check.
		/// </summary>
		public bool CanSeeContent()
		{
			if (Contents == null || Contents.Count == 0)
			{
				if (HasFlag(ItemFlags.Closable) && HasState(ItemState.Closed))
				{
					return false;
				}

				return true;
			}

			return Contents.Any(i => CanSeeContent(i));
		}

		/// <summary>
		/// A Secret item stays unseen until Found. A closed container hides its items unless it is
		/// Transparent.
		/// </summary>
		public virtual bool CanSeeContent(Item item)
		{
			if (!Contains(item))
			{
				return false;
			}

			if (item.HasFlag(ItemFlags.Secret) && !item.HasState(ItemState.Found))
			{
				return false;
			}

			if (HasFlag(ItemFlags.Closable) && HasState(ItemState.Closed) && !HasFlag(ItemFlags.Transparent))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Reaching an item is the same test as removing it, so subclasses that forbid removal also
		/// forbid reach.
		/// </summary>
		public virtual bool CanReachContent(Item item)
		{
			return CanRemoveContent(item);
		}

		protected override void SaveItem(GameObjectData saveState)
		{
			base.SaveItem(saveState);

			if (Contents != null)
			{
				saveState.ObjectState["Contents"] = Contents.Select(i => i.InternalId).ToArray();
			}
		}

		/// <summary>
		/// Ids already present are skipped. Doors are added without removing them from the
		/// container they were in before.
		/// </summary>
		protected override void RestoreItem(GameState game, GameObjectData data)
		{
			base.RestoreItem(game, data);

			if (data.ObjectState.ContainsKey("Contents"))
			{
				var itemIds = data.GetArrayFromObjectState<string>("Contents");
				foreach (var itemId in itemIds)
				{
					if (Contents?.Any(i => i.InternalId == itemId) != true)
					{
						var item = game.Find<Item>(itemId);
						this.AddContent(item, item is not Door);
					}
				}
			}
		}

		/// <summary>
		/// Non-closable items fall back to the base verb. A locked container is reported and left
		/// closed. Opening calls ContainerOpened, which may list the contents.
		/// </summary>
		protected override bool OnOpen()
		{
			if (!HasFlag(ItemFlags.Closable))
			{
				return base.OnOpen();
			}

			if (HasFlag(ItemFlags.Lockable) && HasState(ItemState.Locked))
			{
				Say(TheDesc.Capitalize() + " " + IsOrAre + " locked.");
				return true;
			}

			if (HasState(ItemState.Closed))
			{
				UnsetState(ItemState.Closed);
				ContainerOpened();
			}
			else
			{
				Say(TheDesc.Capitalize() + " " + IsOrAre + " already open.");
			}

			return true;
		}

		/// <summary>
		/// Non-closable items fall back to the base verb. Closing an already closed container only
		/// prints a message.
		/// </summary>
		protected override bool OnClose()
		{
			if (!HasFlag(ItemFlags.Closable))
			{
				return base.OnClose();
			}

			if (HasState(ItemState.Closed))
			{
				Say(TheDesc.Capitalize() + " " + IsOrAre + " already closed.");
			}
			else
			{
				SetState(ItemState.Closed);
				ContainerClosed();
			}

			return true;
		}

		protected virtual void ContainerOpened()
		{
			Say("You open " + TheDesc + ".");
			if (!HasFlag(ItemFlags.SilentContainer) && CanSeeContent())
			{
				DescribeContents(true);
			}
		}

		protected virtual void ContainerClosed()
		{
			Say("You close " + TheDesc + ".");
		}

		/// <summary>
		/// Hidden items are fetched with visibility off and marked Found before
		/// DescribeContainedLocation runs, because that call filters to visible items.
		/// </summary>
		protected override bool OnLookUnder()
		{
			if (HasFlag(ItemFlags.UnderContainer) || HasFlag(ItemFlags.AllowUnderContainer))
			{
				var stuffUnder = GetContents(ItemState.IsUnder, false);
				if (stuffUnder.Count() == 0)
				{
					Say("You find nothing of interest under " + TheDesc + ".");
				}
				else
				{
					stuffUnder.ForEach(itm => itm.SetState(ItemState.Found));
					DescribeContainedLocation(ItemState.IsUnder, "Under " + TheDesc + " you see");
				}

				return true;
			}

			return base.OnLookUnder();
		}

		protected override bool OnSearchUnder()
		{
			return OnLookUnder(); // Search unser and look under amounts to the same action.
		}

		/// <summary>
		/// Same pattern as OnLookUnder, for items placed behind.
		/// </summary>
		protected override bool OnLookBehind()
		{
			if (HasFlag(ItemFlags.BehindContainer) || HasFlag(ItemFlags.AllowBehindContainer))
			{
				var stuffBehind = GetContents(ItemState.IsBehind, false);
				if (stuffBehind.Count() == 0)
				{
					Say("You find nothing of interest behind " + TheDesc + ".");
				}
				else
				{
					stuffBehind.ForEach(itm => itm.SetState(ItemState.Found));
					DescribeContainedLocation(ItemState.IsBehind, "Behind " + TheDesc + " you see");
				}

				return true;
			}

			return base.OnLookBehind();
		}

		protected override bool OnSearchBehind()
		{
			return OnLookBehind(); // Search behind and look behind amounts to the same action.
		}
	}

	/// <summary>
	/// Keeps Container's default flags, so items go inside.
	/// </summary>
	public class InContainer : Container
	{
		public InContainer(string internalId) : base(internalId)
		{
		}
	}

	/// <summary>
	/// Items default to IsOn, and contents are no longer hidden by Silent.
	/// </summary>
	public class OnContainer : Container
	{
		public OnContainer(string internalId) : base(internalId)
		{
			Flags &= ~(ItemFlags.Silent | ItemFlags.InContainer); // We only want containers that are silent in the sense that we don't want the content be generally shown
			Flags |= ItemFlags.OnContainer;
		}
	}

	/// <summary>
	/// Items default to IsUnder, and contents are no longer hidden by Silent.
	/// </summary>
	public class UnderContainer : Container
	{
		public UnderContainer(string internalId) : base(internalId)
		{
			Flags &= ~(ItemFlags.Silent | ItemFlags.InContainer); // We only want containers that are silent in the sense that we don't want the content be generally shown
			Flags |= ItemFlags.UnderContainer;
		}

		protected override bool CanMoveObjectIntoContainer(Container container, ItemState containedLocation)
		{
			return false;
		}
	}
}
