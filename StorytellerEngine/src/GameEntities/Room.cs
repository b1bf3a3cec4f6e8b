/*
 * Models a location: exits keyed by direction and loaded from the entity description, plus
 * contents holding items, containers and actors. Movement code asks CanLeave and CanEnter, and
 * ActorLeaves and ActorEnters then remove or add the actor and announce other actors' comings and
 * goings to a player in the room. Describe prints the heading, then long or short text chosen by
 * RoomDescriptionMode and the Visited state, then visible items, container contents, other actors
 * and, if enabled, the exits. The player's first entry can trigger an achievement, recorded once
 * by the "Visited" item flag.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection.Metadata.Ecma335;
using StorytellerEngine.GameLibrary;
using StorytellerEngine.Utils;


namespace StorytellerEngine.GameEntities
{
    /// <summary>
    /// A room is the traditional location, with exits and contents. Items and Actors can "be" in a room.
    /// The room description is determined by it's own description, plus the description of any items in it.
    /// </summary>
    public class Room : Container
    {
        #region Fields
        /// <summary>
        /// One exit per direction. Several directions may lead to the same room; GetDirectionFor
        /// then returns the first one enumerated.
        /// </summary>
        public Dictionary<RoomDirections, RoomExit> Exits { get; } = new();
        #endregion

        #region Properties
        public string AchievementForEntering { get; set; }
        #endregion

        #region Constructors
        public Room(string internalId) : base(internalId)
        {
            Flags |= ItemFlags.Fixed;
        }

        #endregion

        protected internal override void CreateFromDescription(GameEntityDescription desc)
        {
            base.CreateFromDescription(desc);
            if (desc.Exits != null)
            {
                foreach (var direction in desc.Exits.Keys)
                {
                    var exit = desc.Exits[direction];
                    this.Exits.Add(direction, new RoomExit(exit.DestinationId, exit.Flags));
                }
            }
            // An absent or blank achievement turns off the first-entry award in ActorEntering.
            AchievementForEntering = desc.GetProperty("achievement");
        }
        #region Room stuff

        /// <summary>
        /// Base rooms admit everyone. An override that refuses must print its own reason, since
        /// Move prints nothing when this returns false.
        /// </summary>
        public virtual bool CanEnter() => true;
        /// <summary>
        /// A direction can be left only when it has an exit; Move relies on this before indexing
        /// Exits.
        /// </summary>
        public virtual bool CanLeave(RoomDirections exitDirection) => Exits.ContainsKey(exitDirection);

        public virtual void ExplainWhyCannotLeave(RoomDirections direction)
        {
            Say(GameMessages.YouCannotGoThatWay);
        }

        /// <summary>
        /// The actor is added to contents before the entry announcement or achievement runs.
        /// </summary>
        public virtual void ActorEnters(Actor actor, RoomDirections entryDirection)
        {
            this.AddContent(actor);
            this.ActorEntering(actor, entryDirection);
        }

        public virtual void ActorLeaves(Actor actor, RoomDirections exitDirection)
        {
            RemoveContent(actor);
            ActorLeaving(actor, exitDirection);
        }



        protected virtual void ActorEntering(Actor actor, RoomDirections entryDirection)
        {
            var player = this.GameState.Player;
            // player can be null when the room is created with a static character in it
            if (player?.Location == this && actor != player)
            {
                var entryDirectionString = "";
                string arrivalPhrase = "enters the room from";
                // entryDirection is the direction the actor moved, so the text names where it came
                // from. Moving Up gives "enters the room from below"; compass moves use the
                // lowercased name from GameState.InvertDirection.
                if (entryDirection == RoomDirections.Up)
                {
                    entryDirectionString = "below";
                }
                else if (entryDirection == RoomDirections.Down)
                {
                    entryDirectionString = "above";
                }
                else if (entryDirection == RoomDirections.Out)
                {
                    entryDirectionString = "inside";
                }
                else if (entryDirection == RoomDirections.In)
                {
                    entryDirectionString = "outside";
                }
                else if (entryDirection == RoomDirections.None)
                {
                    arrivalPhrase = "appears"; // default here
                    entryDirectionString = "out of nowhere";
                }
                else
                {
                    entryDirectionString = "the " + GameState.InvertDirection(entryDirection).ToString().ToLower();
                }
                Say($"{actor.TheDesc.Capitalize()} {arrivalPhrase} {entryDirectionString}.");
            }
            else if (actor == player && !string.IsNullOrWhiteSpace(AchievementForEntering) && !HasItemFlag("Visited"))
            {
                // Only the player's first entry awards the achievement. The "Visited" item flag is
                // separate from the Visited state that HasVisitedBefore uses.
                SetItemFlag("Visited");
                this.GameState.Achieve(AchievementForEntering, "ActorEntering");
            }
        }

        protected virtual void ActorLeaving(Actor actor, RoomDirections exitDirection)
        {
            var player = this.GameState.Player;
            // Only other actors' departures are announced, and only while the player is in this
            // room. The raw lowercased direction is used, so NorthEast gives "goes northeast".
            if (player?.Location == this && actor != player)
            {
                var exitDirectionString = exitDirection.ToString().ToLower();
                Say(actor.TheDesc.Capitalize() + " leaves the room and goes " + exitDirectionString + ".");
            }
        }

        /// <summary>
        /// Reading this property changes state: the first read sets Visited and returns false, and
        /// later reads return true.
        /// </summary>
        protected virtual bool HasVisitedBefore
        {
            get
            {
                if (!HasState(ItemState.Visited))
                {
                    SetState(ItemState.Visited);
                    return false;
                }
                return true;
            }
        }
        public override void Describe(bool descriptionRequestedByVerb = false)

        {
            GameContext.Instance.Engine.Say("#" + this.GetShortDescription());
            bool showLongDescription = true;
            // Read exactly once per call, before the mode checks, so the first description always
            // marks the room visited, even a forced long one.
            bool hasVisitedBefore = HasVisitedBefore;

            // An explicit look or AlwaysLong forces long text, and AlwaysShort forces short; under
            // FirstLong the text is short only on repeat visits. In FirstLong, the first entry is
            // long, the second short, and "look" is long again.
            if (descriptionRequestedByVerb || GameState.RoomDescriptionMode == RoomDescriptionMode.AlwaysLong)
            {
                showLongDescription = true;
            }
            else if (GameState.RoomDescriptionMode == RoomDescriptionMode.AlwaysShort)
            {

                showLongDescription = false;
            }
            else if (GameState.RoomDescriptionMode == RoomDescriptionMode.FirstLong && hasVisitedBefore)
            {
                showLongDescription = false;
            }

            if (showLongDescription)
            {
                DescribeRoom();
            }
            else
            {
                // The hint appears only the first time FirstLong shortens a description, through
                // GameState.Once.
                if (GameState.RoomDescriptionMode == RoomDescriptionMode.FirstLong && !showLongDescription)
                {
                    GameState.Once("ShortRoomDescriptionExplained", () =>
                    {
                        Say(@"{cyan}You have already been in this room, so I will skip describing it again. Type
						{yellow}look{cyan} and I will show you the long description again. 

						{cyan}Use the following commands to set your preference:
								{yellow}set alwayslong{cyan} or {yellow}set firstlong{cyan}
						or {yellow}set alwaysshort{cyan}.

						{cyan}Read {yellow}help look{cyan} for more info and
								remember the {yellow}exits{cyan} command as well{}.");
                    });

                }
            }
            // Items, containers and actors follow in both modes; containers receive
            // showLongDescription as their describe-if-empty argument.
            DescribeItems();
            DescribeContainers(showLongDescription);
            DescribeActors();

            if (GameState.ExitDescriptionMode == ExitDescriptionMode.AlwaysShown)
            {
                DescribeExits();
            }
        }

        protected virtual void DescribeRoom()
        {
            GameContext.Instance.Engine.Say(LongDescription);
        }

        protected virtual void DescribeActors()
        {
            // PlayerActor and Silent actors are left out. Three actors give "The cat, the dog and
            // the guard are here."
            var actors = Contents.Where(c => (c is Actor && !(c is PlayerActor) && !c.HasFlag(ItemFlags.Silent))).ToArray();
            if (actors.Length == 1)
            {
                GameContext.Instance.Engine.Say(actors[0].TheDesc.Capitalize() + " is here.");
            }
            else if (actors.Length > 1)
            {
                var actorList = string.Join(", ", actors.Take(actors.Length - 1).Select(a => a.TheDesc));
                GameContext.Instance.Engine.Say(actorList.Capitalize() + " and " + actors[actors.Length - 1].TheDesc + " are here.");
            }
        }

        protected virtual void DescribeItems()
        {
            // Non-actor contents are listed if not Silent, or if Silent but already in the Found
            // state. Containers are listed here too; their contents come later, in
            // DescribeContainers.
            var items = Contents.Where(c => !(c is Actor) && (!c.HasFlag(ItemFlags.Silent) || c.HasState(ItemState.Found))).ToArray();
            if (items.Length == 1)
            {
                GameContext.Instance.Engine.Say("You see " + items[0].ADesc + " here.");
            }
            else if (items.Length > 1)
            {
                var itemList = string.Join(", ", items.Take(items.Length - 1).Select(a => a.ADesc));
                GameContext.Instance.Engine.Say($@"You see {itemList} and {items[items.Length - 1].ADesc} here.");
            }
        }

        protected virtual void DescribeContainers(bool shouldAlsoDescribeIfEmpty)
        {
            // Containers flagged SilentContainer, or whose contents cannot be seen, are skipped.
            var containers = Contents.OfType<Container>().Where(c => !(c is Actor) && !c.HasFlag(ItemFlags.SilentContainer) && c.CanSeeContent()).ToArray();
            foreach (var container in containers)
            {
                container.DescribeContents(shouldAlsoDescribeIfEmpty);
            }
        }

        /// <summary>
        /// Secret and silent exits are hidden, and FilterVisibleExits can drop more. Names are
        /// sorted alphabetically, giving east, north, west rather than compass order.
        /// </summary>
        internal void DescribeExits()
        {
            // remap numeric exits to human readable
            string[] exits = this.Exits
                .Where(x => !x.Value.IsSecret && !x.Value.IsSilent)
                .Where(FilterVisibleExits)
                .Select(x => x.Key.ToString().ToLower())
                .OrderBy(x => x).ToArray();
            if (exits.Length == 0)
            {
                Say("As worrysome as that sounds, you do not seem to be able to locate any exits from here.");
            }
            else if (exits.Length == 1)
            {
                Say("The only exit you see is {yellow}" + exits[0] + "{}");
            }
            else if (exits.Length == 2)
            {
                Say($@"You see two exits, {{yellow}}{exits[0]}{{}} and {{yellow}}{exits[1]}{{}}");
            }
            else if (exits.Length > 2)
            {
                // For three or more exits, all but the last are comma-joined and the last is added
                // with "and", as in east, north and west.
                var listOfExits = string.Join(", ", exits.Select(x => @"{yellow}" + x + "{}").Take(exits.Length - 1));
                Say($"You see several exits, {listOfExits} and {{yellow}}{exits[exits.Length - 1]}{{}}");
            }
        }

        /// <summary>
        /// The default keeps every exit; override it to hide exits conditionally.
        /// </summary>
        protected virtual bool FilterVisibleExits(KeyValuePair<RoomDirections, RoomExit> exit)
        {
            return true;
        }
        #endregion

        #region Overrides

        protected override void SayFixedItem(string defaultFixed = null)
        {
            Say("Now you are just being ridiculous. " + this.TheDesc.Capitalize() + " cannot be hauled around!?");
        }


        #endregion

        #region For the GameState class
        /// <summary>
        /// Returns the direction of the first enumerated exit whose destination id matches the
        /// room, or None when no exit leads there.
        /// </summary>
        internal RoomDirections GetDirectionFor(Room room)
        {
            if (this.Exits.Any(kvp => kvp.Value.DestinationId == room.InternalId))
            {
                return this.Exits.First(kvp => kvp.Value.DestinationId == room.InternalId).Key;
            }

            return RoomDirections.None;
        }
        #endregion

        #region Inner Types
        [DebuggerDisplay("{DestinationId}")]
        public struct RoomExit
        {
            public string DestinationId { get; }
            public ExitFlags Flags { get; }
            public RoomExit(string destinationInternalId)
            {
                DestinationId = destinationInternalId;
                Flags = ExitFlags.None;
            }
            /// <summary>
            /// Newtonsoft.Json uses this constructor when deserializing, so both the destination id
            /// and the flags are restored.
            /// </summary>
            [Newtonsoft.Json.JsonConstructor]
            public RoomExit(string destinationInternalId, ExitFlags flags)
            {
                DestinationId = destinationInternalId;
                Flags = flags;
            }
            /// <summary>
            /// The flag tests use masking, so one exit can be both Secret and Silent.
            /// </summary>
            public bool IsSecret => (Flags & ExitFlags.Secret) == ExitFlags.Secret;
            public bool IsSilent => (Flags & ExitFlags.Silent) == ExitFlags.Silent;
        }
        #endregion

    }
}
