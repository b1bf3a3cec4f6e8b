/*
 * Models a door the player can pass through, tracking closed and locked states and tying locking
 * to one key matched by id. The verb handlers check flags first, then state, then the key. They
 * update State and report the outcome through the overridable Door* message methods. Plain Lock
 * and Unlock reuse the key without naming it, but only while the player carries it and its
 * IsAutomaticUnlockEnabled is set. A successful unlock with that key sets the flag. Entering a
 * closed, unlocked door opens it first and then moves the player in the direction the current room
 * gives for it.
 */
using Newtonsoft.Json.Serialization;
using StorytellerEngine.GameLibrary;
using StorytellerEngine.Utils;

namespace StorytellerEngine.GameEntities
{
    public class Door : TravelThroughRoom
    {
        #region Lock/Key members

        /// <summary>
        /// Holds the id that IsMyKey and OnLockWith compare against an item's InternalId, and the
        /// name GameState.Find looks up. When it is null or empty, every lock-with or unlock-with
        /// attempt reports that the object does not fit.
        /// </summary>
        public string MyKey { get; set; }

        #endregion

        #region Constructors

        public Door(string internalId)
            : base(internalId)
        {
            // The door starts closable but not Lockable, so lock-with and unlock-with fall through
            // to the base handling until IsLockable is called. State None means open and unlocked.
            Flags = ItemFlags.Fixed | ItemFlags.Closable | ItemFlags.Silent;
            State = ItemState.None;
        }

        #endregion

        #region Game Management

        protected internal override void CreateFromDescription(GameEntityDescription desc)
        {
            base.CreateFromDescription(desc);

            // Runs after the base has loaded the shared members, and reads the description
            // property under the lowercase name "mykey".
            MyKey = desc.GetProperty(nameof(MyKey).ToLower());
        }

        #endregion

        #region Lock/Key methods

        protected void SetMyKey<T>() where T : Key
        {
            // Stores the key class name, so the door matches only a key whose InternalId equals
            // that name.
            MyKey = typeof (T).Name;
        }

        protected bool HasKey => !string.IsNullOrEmpty(MyKey);

        protected Key GetMyKey()
        {
            return GameState.Find<Key>(MyKey);
        }

        protected bool IsMyKey(Item withObject)
        {
            return MyKey == withObject.InternalId;
        }

        #endregion

        #region Door state happenings

        protected void IsLockable()
        {
            Flags |= ItemFlags.Lockable;
        }

        protected void IsClosed()
        {
            SetState(ItemState.Closed);
        }

        protected void IsOpened()
        {
            UnsetState(ItemState.Closed);
        }

        protected void IsLocked()
        {
            SetState(ItemState.Locked);
        }

        protected void IsUnlocked()
        {
            UnsetState(ItemState.Locked);
        }


        #endregion

        #region Item events

        protected override bool OnPull()
        {
            // Pull and Push print the same message and return true, so no other handling runs.
            GameContext.Instance.Engine.Say("This ain't no saloon, try opening or closing doors in this game!");
            return true;
        }

        protected override bool OnPush()
        {
            GameContext.Instance.Engine.Say("This ain't no saloon, try opening or closing doors in this game!");
            return true;
        }

        protected override bool OnOpen()
        {
            if (!HasFlag(ItemFlags.Closable))
                return base.OnOpen();

            if (!HasState(ItemState.Closed))
            {
                // The open check comes before the locked check, so an open door that also carries
                // the Locked bit reports "already opened".
                Item.Say(TheDesc.Capitalize() + " " + IsOrAre + " already opened.");
                return true;
            }

            if (HasState(ItemState.Locked))
            {
                Item.Say(TheDesc.Capitalize() + " " + IsOrAre + " locked.");
                return true;
            }

            // This is reached only for a closable door that is closed and not locked.
            UnsetState(ItemState.Closed);

            DoorOpened();
            return true;
        }

        protected override bool OnClose()
        {
            if (!HasFlag(ItemFlags.Closable))
                return base.OnClose();

            if (HasState(ItemState.Closed))
            {
                GameContext.Instance.Engine.Say(TheDesc.Capitalize() + " " + IsOrAre + " already closed." );
                return true;
            }
            SetState(ItemState.Closed);

            DoorClosed();
            return true;
        }

        protected override bool OnUnlock()
        {
            if (HasKey)
            {
                var key = GameState.Find<Key>(MyKey);
                // If the player does not carry the key or the key's automatic flag is off, control
                // falls to the base Unlock handling.
                if (GameState.Player.IsCarrying(key) && key.IsAutomaticUnlockEnabled)
                {
                    UnlockWith(key);
                    return true;
                }
            }

            return base.OnUnlock();
        }

        protected override bool OnUnlockWith(Item withObject)
        {
            if (!HasFlag(ItemFlags.Lockable))
                return base.OnUnlockWith(withObject);

            // The wrong-key message comes before the locked check, so trying a non-matching item
            // never reveals whether the door is locked.
            if (!HasKey || !IsMyKey(withObject))
                Item.Say(withObject.TheDesc.Capitalize() + " does not seem to open " + TheDesc);
            else if (!HasState(ItemState.Locked))
                Item.Say(TheDesc.Capitalize() + " does not seem to be locked.");
            else
            {
                UnsetState(ItemState.Locked);
                DoorUnlocked(withObject);
            }
            return true;
        }

        public bool UnlockWith(Key key)
        {
            return OnUnlockWith(key);
        }

        public bool LockWith(Key key)
        {
            return OnLockWith(key);
        }

        protected override bool OnUseWith(Item indirectObject)
        {
            // Using any Key on a door always means unlocking it. Using the key on a door that is
            // already unlocked prints "does not seem to be locked" and never locks it.
            if (indirectObject is Key)
                return OnUnlockWith(indirectObject);

            return base.OnUseWith(indirectObject);
        }

        protected override bool OnLock()
        {
            if (HasKey)
            {
                var key = GameState.Find<Key>(MyKey);
                if (GameState.Player.IsCarrying(key) && key.IsAutomaticUnlockEnabled)
                {
                    LockWith(key);
                    return true;
                }
            }

            return base.OnLock();
        }

        protected override bool OnLockWith(Item withObject)
        {
            if (!HasFlag(ItemFlags.Lockable))
                return base.OnLockWith(withObject);

            // This is the same test as !HasKey || !IsMyKey(withObject), written inline.
            if (string.IsNullOrEmpty(MyKey) || MyKey != withObject.InternalId)
                Item.Say(withObject.TheDesc.Capitalize() + " does not seem to lock " + TheDesc);
            else if (HasState(ItemState.Locked))
                Item.Say(TheDesc.Capitalize() + " " + IsOrAre + " already locked.");
            else if (!HasState(ItemState.Closed))
            {
                // Locking an open door closes it in the same step by setting both bits together.
                SetState(ItemState.Locked | ItemState.Closed);
                DoorClosedAndLocked();
            }
            else
            {
                SetState(ItemState.Locked);
                DoorLocked();
            }
            return true;
        }

        #endregion

        #region Doors Things

        /// <summary>
        /// Doors specific messages
        /// </summary>
        /// <param name="isAutomaticAction">Choice between a verb action or a automatic action</param>

        protected virtual void DoorOpened(bool isAutomaticAction = false)
        {
            // The parenthesized form marks actions the game performs on the player's behalf, as
            // CanEnter does.
            if (isAutomaticAction)
            {
                Item.Say("(You open " + TheDesc + ".)");
                return;
            }
            Item.Say("You open " + TheDesc + ".");
        }


        protected virtual void DoorClosed()
        {
            Item.Say("You close " + TheDesc + ".");
        }


        protected virtual void DoorClosedAndLocked()
        {
            Item.Say("You close and lock " + TheDesc + ".");
        }


        protected virtual void DoorLocked()
        {
            Item.Say("You lock " + TheDesc + ".");
        }


        protected virtual void DoorUnlocked(Item withKey)
        {
            Item.Say($"You unlock {TheDesc} with {withKey.TheDesc}.");
            // Enables the later no-object Lock and Unlock shortcuts for this key.
            if (withKey is Key key) key.IsAutomaticUnlockEnabled = true;
        }

        #endregion

        public override void Describe(bool byVerb = false)
        {
            // Ignores byVerb and always prints LongDescription.
            GameContext.Instance.Engine.Say(LongDescription);
        }

        public override bool CanEnter()
        {
            // A closed, unlocked door opens itself and allows entry. A closed, locked door refuses
            // entry. An open door defers to the base check.
            if (HasState(ItemState.Closed) && !HasState(ItemState.Locked))
            {
                UnsetState(ItemState.Closed);
                DoorOpened(true);
                return true;
            }
            else if (HasState(ItemState.Closed) && HasState(ItemState.Locked))
            {
                Item.Say(TheDesc.Capitalize() + " " + IsOrAre + " locked.");
                return false;
            }

            return base.CanEnter();
        }

        protected override bool OnEnter()
        {
            var player = this.GameState.Player;

            if (player.Location != null)
            {
                var oldRoom = player.Location;
                // The direction is looked up from the player's current room for this door, and
                // MakePlayerMove performs the move. If the player has no location, the base
                // OnEnter decides instead.
                var dir = oldRoom.GetDirectionFor(this);

                player.MakePlayerMove(dir);
                return true;
            }

            return base.OnEnter();
        }
    }
}
