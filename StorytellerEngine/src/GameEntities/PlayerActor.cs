/*
 * Represents the player character. HandleCommand checks a parsed command against player-level
 * verbs (look, the twelve directions, cast, exits, go, stand, inventory, sit, spells, take all,
 * wait) and passes anything else to the Actor base handler. Movement goes from the verb through
 * HandleMovement to Move, which checks the room's CanLeave, that the destination exists, and its
 * CanEnter, then calls EnterNewLocation. That method shows the new room only if the player really
 * arrived and the game is still running. Location is the room, while Container is the direct
 * holder; the two differ while the player is inside something in the room, and the window title
 * reflects both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection.Metadata.Ecma335;
using StorytellerEngine.GameEntities.Abilities;
using StorytellerEngine.GameLibrary;
using StorytellerEngine.Parser;
using StorytellerEngine.Parser.Dictionary;
using StorytellerEngine.Utils;

namespace StorytellerEngine.GameEntities
{
    public class PlayerActor : Actor
    {
        #region Constructors
        public PlayerActor() : base("__Player__") => ShortDescription = "player";
        #endregion

        #region Command Handling

        public override bool HandleCommand(CommandContext ctx)
        {
            // A bare "look" with no preposition or object describes the room again; "look at x"
            // falls through to the base handler.
            if (ctx.Verb == Verbs.Look && ctx.Preposition == null && ctx.Object == null)
            {
                return OnLook();
            }
            // Bare direction words such as "north" move the player directly.
            if (IsMovementVerb(ctx.Verb))
            {
                return HandleMovement(ctx.Verb);
            }

            // Cast is split on whether an indirect target is given; a cast with a direct Object
            // falls through to the base handler.
            if (ctx.Verb == Verbs.Cast && ctx.Object == null && ctx.IndirectObject == null)
            {
                OnCast(ctx.Argument);
                return true;
            }
            if (ctx.Verb == Verbs.Cast && ctx.Object == null && ctx.IndirectObject != null)
            {
                OnCast(ctx.Argument, ctx.IndirectObject);
                return true;
            }
            if (ctx.Verb == Verbs.Exits)
            {
                OnExits();
                return true;
            }
            // A VerbParameter of 0 is treated as a bare "go", which only asks for a direction. "go
            // north" carries the direction in VerbParameter and reuses the bare-direction path.
            if (ctx.Verb == Verbs.Go && ctx.VerbParameter == 0)
            {
                return OnGo();
            }
            if (ctx.Verb == Verbs.Go && IsMovementVerb(ctx.VerbParameter))
            {
                return HandleMovement(ctx.VerbParameter);
            }

            if (ctx.Verb == Verbs.Stand)
            {
                // Only "stand" and "stand up" are handled here; any other parameter falls through
                // to the base handler.
                if (ctx.VerbParameter == Verbs.Up || ctx.VerbParameter == 0)
                    return OnStand();
            }
            if (ctx.Verb == Verbs.Inventory)
            {
                OnInventory();
                return true;
            }
            if (ctx.IsVerb(Verbs.Sit))
            {
                return OnSit();
            }
            if (ctx.IsVerb(Verbs.Spells))
            {
                return OnSpells();
            }
            // "take all" and "take everything" are recognised by the verb parameter, not by an
            // object.
            if (ctx.Verb == Verbs.Take && (ctx.VerbParameter == HelperWords.All || ctx.VerbParameter == HelperWords.Everything))
            {
                OnTakeAll();
                return true;
            }
            if (ctx.Verb == Verbs.Wait)
            {
                OnWait();
                return true;
            }

            return base.HandleCommand(ctx);
        }

        protected virtual bool OnCast(string spellname)
        {
            Say("You wave your hands and say mumble-jumble words, but nothing happens."); // no spells in storyteller core
            return true;
        }

        protected virtual bool OnCast(string spellname, Item castedOn)
        {
            Say("You wave your hands and say mumble-jumble words, but nothing happens. No change to " + castedOn.TheDesc + ".");
            return true;
        }
        protected virtual bool OnStand()
        {
            if (Container == Location)
            {
                Say("You are already standing.");
            }
            else
            {
                Location.AddContent(this);
                this.UnsetState(ItemState.Sitting | ItemState.Lying);
                Say("You stand up.");
                this.AfterChangeSubLocation();
            }
            return true;
        }

        protected virtual bool OnSit()
        {
            Say("What do you want to sit onto?");
            return true;
        }

        protected virtual bool OnGo()
        {
            Say("Please also tell me which way would you like to proceed?");
            return true;
        }

        /// <summary>
        /// These twelve verbs are exactly the twelve that HandleMovement maps, so any verb passing
        /// this check is moved and returns true.
        /// </summary>
        private bool IsMovementVerb(int verb)
        {
            return new int[]{Verbs.North , Verbs.Northeast , Verbs.East, Verbs.Southeast ,
            Verbs.South , Verbs.Southwest , Verbs.West , Verbs.Northwest , Verbs.In , 
            Verbs.Out , Verbs.Up, Verbs.Down
            }.Contains(verb);
        }

        /// <summary>
        /// Maps a direction verb to its RoomDirections value. It returns false only for a verb
        /// outside those twelve, which would leave the command reported as unhandled.
        /// </summary>
        private bool HandleMovement(int verb)
        {
            if (verb == Verbs.North)
            {
                Move(RoomDirections.North);
                return true;
            }
            if (verb == Verbs.Northeast)
            {
                Move(RoomDirections.NorthEast);
                return true;
            }
            if (verb == Verbs.East)
            {
                Move(RoomDirections.East);
                return true;
            }
            if (verb == Verbs.Southeast)
            {
                Move(RoomDirections.SouthEast);
                return true;
            }
            if (verb == Verbs.South)
            {
                Move(RoomDirections.South);
                return true;
            }
            if (verb == Verbs.Southwest)
            {
                Move(RoomDirections.SouthWest);
                return true;
            }
            if (verb == Verbs.West)
            {
                Move(RoomDirections.West);
                return true;
            }
            if (verb == Verbs.Northwest)
            {
                Move(RoomDirections.NorthWest);
                return true;
            }
            if (verb == Verbs.Up)
            {
                Move(RoomDirections.Up);
                return true;
            }
            if (verb == Verbs.Down)
            {
                Move(RoomDirections.Down);
                return true;
            }
            if (verb == Verbs.In)
            {
                Move(RoomDirections.In);
                return true;
            }
            if (verb == Verbs.Out)
            {
                Move(RoomDirections.Out);
                return true;
            }

            return false;
        }
        /// <summary>
        /// Public wrapper so other code can move the player through the same leave, destination and
        /// enter checks as a typed direction.
        /// </summary>
        public void MakePlayerMove(RoomDirections direction) => Move(direction);

        /// <summary>
        /// The player may leave only while standing directly in the room; inside a chair-like
        /// container, they are told to stand up first.
        /// </summary>
        protected virtual void Move(RoomDirections direction)
        {
            if (Container == Location)
            {
                // The base Room's CanLeave requires an exit in that direction, which keeps the
                // Exits lookup below from throwing.
                if (!Location.CanLeave(direction))
                {
                    Location.ExplainWhyCannotLeave(direction);
                    return;
                }
                var destination = GameContext.Instance.GameState.Find<Room>(Location.Exits[direction].DestinationId);
                // An exit whose destination id does not resolve to a Room is reported as an
                // impossible direction rather than failing.
                if (destination == null)
                {
                    GameContext.Instance.Engine.Say(GameMessages.YouCannotGoThatWay);
                    return;
                }
                // When CanEnter returns false, Move stops without a message, so a Room subclass
                // that refuses entry must print its own explanation.
                if (!destination.CanEnter())
                {
                    return;
                }
                this.EnterNewLocation(destination, direction);
                return;
            }
            else if (Container != Location)
            {
                Say("You are " + Container.ContainedDescription + ", stand up first.");
            }
        }

        public override void EnterNewLocation(Room room, RoomDirections direction, bool force = false)
        {
            // force reaches only room.Describe below, where true forces the long description.
            base.EnterNewLocation(room, direction);
            if (!GameContext.Instance.Engine.IsGameRunning)
            {
                // OnEnter could have stopped the game. No laughing.
                return;
            }
            if (Location == room)
            {
                // Only if the player made it into the room --> show the room description
                GameContext.Instance.Engine.SetTitle(room.ShortDescription);
                room.Describe(force);
            }

        }

        /// <summary>
        /// Sets the title to the room name, or to the room name, a comma and the container's
        /// ContainedDescription while the player sits or lies in something.
        /// </summary>
        public void AfterChangeSubLocation()
        {
            if (Location == Container)
            {
                GameContext.Instance.Engine.SetTitle(Location.ShortDescription);
            }
            else
            {
                GameContext.Instance.Engine.SetTitle(Location.ShortDescription + ", " + Container.ContainedDescription);
            }
        }

        /// <summary>
        /// A null Location gets a fallback message instead of an exception.
        /// </summary>
        protected virtual void OnExits()
        {
            var room = Location;
            if (room != null)
            {
                room.DescribeExits();
            }
            else
            {
                Say("You don't see any exits from here.");
            }
        }

        protected virtual void OnWait()
        {
            Say("Time passes.");
        }

        protected virtual void OnInventory()
        {
            {
                // Silent and Ability-flagged items are hidden. A null Contents leaves inv null,
                // and "null > 0" is false, so both null and empty reach the "not carrying"
                // message.
                var inv = Contents?.Where(item => !item.HasFlag(ItemFlags.Silent) && !item.HasFlag(ItemFlags.Ability)).ToList();
                if (inv?.Count > 0)
                {
                    GameContext.Instance.Engine.Say("You are carrying:");
                    foreach (Item item in inv)
                    {
                        // Worn wearables get a suffix, for example "- a cloak (worn)".
                        if (item is Wearable wearable && IsWorn(wearable))
                        {
                            GameContext.Instance.Engine.Say("- " + item.ADesc + " (worn)");
                        }
                        else
                        {
                            GameContext.Instance.Engine.Say("- " + item.ADesc);
                        }
                    }
                }
                else
                {
                    GameContext.Instance.Engine.Say("You are not carrying anything.");
                }
            }

        }

        protected virtual bool OnLook()
        {
            // Passing true forces the long description whatever RoomDescriptionMode is set.
            Location.Describe(true);
            return true;
        }

        /// <summary>
        /// Anything the player holds directly is always reachable; for everything else, the Actor
        /// rule decides.
        /// </summary>
        public override bool CanReachContent(Item item)
        {
            if (Contains(item))
            {
                return true;
            }
            return base.CanReachContent(item);
        }

        /// <summary>
        /// Candidates are gathered before any are taken, so the recursive walk does not loop over
        /// contents lists that taking could change.
        /// </summary>
        protected virtual bool OnTakeAll()
        {
            List<Item> possibleItems = new();

            // Walks the room depth-first, checking each item with its own container's reach and
            // visibility rules. Non-actor containers are searched even when they are fixed
            // themselves, so loose items on a fixed table still qualify.
            void FindPossibleContents(Container container)
            {
                if (container.Contents == null) return;
                foreach (var item in container.Contents)
                {
                    if (item == this) continue; // skip the player

                    bool isFixed = item.HasFlag(ItemFlags.Fixed);
                    bool isActor = item is Actor;
                    if (!isFixed && !isActor
                        && container.CanReachContent(item) && container.CanSeeContent(item))
                    {
                        possibleItems.Add(item);
                    }

                    // Actors are not searched, so other characters' possessions are left alone.
                    if (item is Container itemContainer && !(item is Actor))
                    {
                        FindPossibleContents(itemContainer);
                    }
                }
            }
            FindPossibleContents(this.Location);

            if (possibleItems.Count == 0)
            {
                Say("You do not see anything you could take.");
                return true;
            }

            foreach (var possibleItem in possibleItems)
            {

                // Items are taken in discovery order, so a container comes before the items found
                // inside it.
                possibleItem.ActorTakesItem(this);
            }
            return true;
        }

        protected virtual bool OnSpells()
        {
            // Known spells are the Spell items in the player's own contents; a null Contents
            // counts as no spells.
            var spells = Contents?.OfType<Spell>().ToArray();
            if (spells == null || spells.Length == 0)
            {
                Say("You know nothing about spells.");
            }
            else
            {
                Say("You know the following spells:");
                foreach (var spell in spells)
                {
                    Say(" - " + spell.AbilityInListDescription);
                }
            }
            return true;
        }
        #endregion

    }
}
