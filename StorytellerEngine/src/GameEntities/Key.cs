using StorytellerEngine.GameEntities.Abilities;
using StorytellerEngine.GameLibrary;
using StorytellerEngine.Parser;
using StorytellerEngine.Utils;

namespace StorytellerEngine.GameEntities
{
	public class Key : Item
	{
		/// <summary>
		/// Gets or sets if this key can auto unlock or if it has to be examined first
		/// </summary>
		public bool EnableAutomaticUnlockAfterExamining { get; set; }

		/// <summary>
		/// Gets or sets if the key should be automatically used to unlock doors etc. that match.
		/// </summary>
		public bool IsAutomaticUnlockEnabled { get; set; } = true;

		#region Constructor
		public Key(string internalId) : base(internalId)
		{
		}
		#endregion

		#region Save and Restore
		protected override void SaveItem(GameObjectData saveData)
		{
			base.SaveItem(saveData);
			saveData.ObjectState["IsAutomaticUnlockEnabled"] = IsAutomaticUnlockEnabled;
		}

		protected override void RestoreItem(GameState game, GameObjectData data)
		{
			// Important! Call _base_ and restore all other stuff first!
			base.RestoreItem(game, data);
			// Save data without this entry keeps the current value, which defaults to true.
			if (data.ObjectState.ContainsKey("IsAutomaticUnlockEnabled"))
			{
				IsAutomaticUnlockEnabled = data.GetBoolFromObjectState("IsAutomaticUnlockEnabled");
			}
		}
		#endregion
		protected override void AfterLookedAt()
		{
			base.AfterLookedAt();
			// A key set up by MakeAutoUnlockerAfterExamined starts disabled and turns on at the
			// first look.
			if (EnableAutomaticUnlockAfterExamining)
			{
				IsAutomaticUnlockEnabled = true;
			}
		}

		/// <summary>
		/// The key stays unusable for auto unlock until it has been looked at.
		/// </summary>
		protected void MakeAutoUnlockerAfterExamined()
		{
			IsAutomaticUnlockEnabled = false;
			EnableAutomaticUnlockAfterExamining = true;
		}

		protected void MakeManualUnlocker()
		{
			IsAutomaticUnlockEnabled = false;
			EnableAutomaticUnlockAfterExamining = false;
		}

		protected override bool OnUseWith(Item indirectObject)
		{
			// Use key with door --> Unlock!
			if (indirectObject is Door door)
			{
                // The door's own result is returned, so whether the key fits is up to the door.
                return door.UnlockWith(this);
            }
			return base.OnUseWith(indirectObject);
		}

        protected override bool OnUseOn(Item indirectObject)
        {
            // use key on door (same as use key with door)
			if (indirectObject is Door door)
            {
                return door.UnlockWith(this);
            }
            return base.OnUseOn(indirectObject);
        }
    }
}
