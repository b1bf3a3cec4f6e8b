/*
 * Models a character as a container that carries and wears items, moves between rooms and answers
 * player verbs. Moving goes through EnterNewLocation, which first leaves the old room and then
 * enters the new one, so both rooms are told in turn. Talking can award a one-time score and then
 * opens the actor's dialog. Attacks, kicks and searches get refusals. OnIdle may print a weighted
 * random idle line. Save and restore add the room id and the worn item ids to what Container
 * already keeps. WanderingActor adds a "Wandering" daemon that, on each event, may move the actor
 * through a random non-secret exit into an allowed room.
 */
using StorytellerEngine.Dialog;
using StorytellerEngine.GameEntities.Abilities;
using StorytellerEngine.GameLibrary;
using StorytellerEngine.Parser.Dictionary;
using StorytellerEngine.Utils;

namespace StorytellerEngine.GameEntities
{
	/// <summary>
	/// An actor is a container for items, because he might carry stuff.
	/// </summary>
	public class Actor : Container
	{
		/// <summary>
		/// Current room, or null after LeaveCurrentLocation until the next EnterNewLocation.
		/// </summary>
		public Room Location { get; set; }

		/// <summary>
		/// Null until the first Wear call creates it. Worn items are also in Contents, because Wear
		/// adds them there.
		/// </summary>
		public List<Wearable> Worn { get; set; }

		/// <summary>
		/// Points given only on the first talk, tracked by the "TalkedWith" item flag. Zero or less
		/// gives none.
		/// </summary>
		public int ScoreForTalking { get; set; }

		/// <summary>
		/// Percent chance, from 0 to 99 effective, that a call to OnIdle prints anything. Zero
		/// turns idle actions off.
		/// </summary>
		public int IdleActionChance { get; set; } = 0;

		/// <summary>
		/// Relative weights, not percentages. The chances do not have to add up to 100.
		/// </summary>
		public List<(int Chance, string Description)> IdleActions { get; set; }

		private ActorDialog actorDialog;

		/// <summary>
		/// Assigning a dialog also sets that dialog's Actor to this actor, so the dialog can refer
		/// back to its speaker.
		/// </summary>
		public ActorDialog Dialog
		{
			get => actorDialog;
			set
			{
				actorDialog = value;
				actorDialog.Actor = this;
			}
		}

		/// <summary>
		/// Container's constructor sets Silent and InContainer. This keeps InContainer, clears
		/// Silent, and adds SilentContainer so Describe does not list what the actor carries.
		/// </summary>
		public Actor(string internalId) : base(internalId)
		{
			Flags |= ItemFlags.SilentContainer;
			Flags &= ~(ItemFlags.AnnounceOpenClosed | ItemFlags.Silent);
		}

		/// <summary>
		/// Contents are written by the base call. This adds the room id under "location" and the
		/// worn ids under "worn".
		/// </summary>
		protected override void SaveItem(GameObjectData saveState)
		{
			base.SaveItem(saveState);

			if (Location != null)
			{
				saveState.ObjectState["location"] = Location?.InternalId;
			}

			if (Worn != null)
			{
				saveState.ObjectState["worn"] = Worn.Select(i => i.InternalId).ToArray();
			}
		}

		/// <summary>
		/// The base call restores Contents first. Worn ids are then passed to Wear with the take
		/// check off, which also adds each item to Contents. Ids already worn, or that are not
		/// Wearable, are skipped.
		/// </summary>
		protected override void RestoreItem(GameState game, GameObjectData data)
		{
			base.RestoreItem(game, data);

			if (data.ObjectState.ContainsKey("location"))
			{
				this.Location = game.Find<Room>(data.ObjectState["location"].ToString());
			}

			if (data.ObjectState.ContainsKey("worn"))
			{
				var wornItemsIds = data.GetArrayFromObjectState<string>("worn");
				foreach (var itemId in wornItemsIds)
				{
					if (Worn?.Any(i => i.InternalId == itemId) != true)
					{
						var item = game.Find<Item>(itemId);
						if (item is Wearable wearable)
						{
							Wear(wearable, false);
						}
					}
				}
			}
		}

		protected internal override void CreateFromDescription(GameEntityDescription desc)
		{
			base.CreateFromDescription(desc);

			// A missing "talkscore" falls back to the string "0", so the score is 0.
			ScoreForTalking = int.Parse(desc.GetProperty("talkscore", "0"));

			IdleActionChance = desc.GetIntProperty("idleActionChance", 0);
			// Format is "chance,description" entries separated by ';'. Only the first comma
			// splits, so "3,{T} hums, loudly" gives chance 3 and description "{T} hums, loudly".
			var idleActions = desc.GetProperty("idleActions", null);
			if (idleActions != null)
			{
				IdleActions = new List<(int Chance, string Description)>();
				var allActions = idleActions.Split(';');
				foreach (var action in allActions)
				{
					var indexOfComma = action.IndexOf(',');
					var chance = int.Parse(action.Substring(0, indexOfComma));
					var description = action.Substring(indexOfComma + 1);
					IdleActions.Add((chance, description));
				}
			}
		}

		/// <summary>
		/// Does nothing when the target has the same InternalId as the current room. Otherwise the
		/// old room gets ActorLeaves with this direction before the new room gets ActorEnters.
		/// </summary>
		public virtual void EnterNewLocation(Room room, RoomDirections direction, bool force = false)
		{
			if (Location != null 
				&& room.InternalId == Location.InternalId)
			{
				return;
			}

			// Must come before Location is assigned, because LeaveCurrentLocation sets Location to
			// null at its end.
			LeaveCurrentLocation(direction);

			this.Location = room;
			room.ActorEnters(this, direction);
		}

		/// <summary>
		/// Lets the room handle the departure, then clears Location.
		/// </summary>
		public virtual void LeaveCurrentLocation(RoomDirections exitDirection)
		{
			if (Location != null)
			{
				Location.ActorLeaves(this, exitDirection);
			}
			else
			{
				Location?.RemoveContent(this);
			}
			this.Location = null;
		}

		/// <summary>
		/// Prints the capitalized definite description as the speaker, e.g. "The guard says:",
		/// using the {cyan}...{} colour markup.
		/// </summary>
		public virtual void SayAsActor(string text)
		{
			Say($"{{cyan}}{TheDesc.Capitalize()} says:{{}} {text}\n");
			Say("");
		}

		/// <summary>
		/// The score is awarded once, but the dialog is started on every talk.
		/// </summary>
		protected override bool OnTalkWith()
		{
			if (ScoreForTalking > 0 && !HasItemFlag("TalkedWith"))
			{
				SetItemFlag("TalkedWith");
				GameState.AddScore(ScoreForTalking);
			}

			GameContext.Instance.Engine.StartDialog(this.Dialog);

			return true;
		}

		protected override bool OnYellWith()
		{
			SayAsActor("No need to yell, I can hear you perfectly fine.");
			return true;
		}

		protected override bool OnWhisperWith()
		{
			SayAsActor("Do speak up please, no need to be so quiet!");
			return true;
		}

		protected override bool OnAttack()
		{
			Say("I don't think " + TheDesc + " would like to be attacked. Violence rarely if ever solves anything. At least in this game.");
			return true;
		}

		protected override bool OnAttackWith(Item indirectObject)
		{
			Say("I don't think " + TheDesc + " would like to be attacked. Violence rarely if ever solves anything. At least in this game.");
			return true;
		}

		protected override bool OnKick()
		{
			Say("I don't think " + TheDesc + " would like to be kicked. Violence rarely if ever solves anything. At least in this game.");
			return true;
		}

		/// <summary>
		/// Returns false instead of printing a refusal like the other verb handlers here.
		/// </summary>
		protected override bool OnBreak()
		{
			return false;
		}

		protected override bool OnSearch()
		{
			Say("I think " + TheDesc + " would object to being searched. Refused.");
			return true;
		}

		/// <summary>
		/// By default an actor refuses every offered item. Subclasses decide what to take. Accept
		/// stores the item in Contents, and Refuse explains the refusal.
		/// </summary>
		public virtual bool CanAccept(Item item)
		{
			return false;
		}

		public virtual void Accept(Item item)
		{
			this.AddContent(item);
		}

		public virtual void Refuse(Item item)
		{
			Say(TheDesc.Capitalize() + " does not want " + item.TheDesc + ".");
		}
		
		/// <summary>
		/// Worn items count as carried, since Wear puts them in Contents.
		/// </summary>
		public bool IsCarrying(Item item)
		{
			return this.Contents?.Contains(item) == true;
		}

		/// <summary>
		/// Because Container.CanReachContent delegates here, nothing an actor holds counts as
		/// reachable either.
		/// </summary>
		public override bool CanRemoveContent(Item item)
		{
			// No you can't take anything from an actor.
			return false;
		}

		public override void ExplainWhyCannotRemove(Item item)
		{
			Say(TheDesc.Capitalize() + " refuses to give you " + item.TheDesc);
		}

		/// <summary>
		/// The take check runs only when asked for and when the item is not already held. On
		/// refusal the item explains and nothing changes.
		/// </summary>
		public bool Wear(Wearable item, bool checkIfItemCanBeTaken = true)
		{
			if (Worn == null)
			{
				Worn = new List<Wearable>();
			}

			if (checkIfItemCanBeTaken && !Contains(item) && !item.CanActorTakeItem(this))
			{
				item.ExplainWhyCannotTakeItem();
				return false;
			}

			AddContent(item);
			Worn.Add(item);
			return true;
		}

		/// <summary>
		/// Only stops wearing the item. It stays in Contents, so the actor still carries it.
		/// </summary>
		public void TakeOff(Wearable item)
		{
			Worn.Remove(item);
		}

		public bool IsWorn(Wearable item)
		{
			return Worn?.Contains(item) == true;
		}

		/// <summary>
		/// Weighted pick: with chances 30 and 10 the total is 40, Next(40) yields 0..39, and 0..29
		/// selects the first action while 30..39 selects the second. In the text, {T} becomes the
		/// capitalized description and {t} the plain one.
		/// </summary>
		public virtual void OnIdle()
		{
			if (IdleActionChance > 0 && GameState.Random.Next(100) < IdleActionChance)
			{
				var totalChance = IdleActions.Sum(x => x.Chance);
				var number = GameState.Random.Next(totalChance);
				int i = 0;
				int sum = 0;

				while (true)
				{
					sum += IdleActions[i].Chance;
					if (number < sum)
					{
						break;
					}

					i++;
				}

				Say(IdleActions[i].Description.Replace("{T}", TheDesc.Capitalize()).Replace("{t}", TheDesc));
			}
		}

		/// <summary>
		/// Abilities are kept as contents, then told which actor learnt them.
		/// </summary>
		public void Learn(ActorAbility ability)
		{
			AddContent(ability);
			ability.AbilityLearnt(this);
		}
	}

	public class WanderingActor : Actor
	{
		/// <summary>
		/// Room InternalIds the actor may wander into, compared with each exit's DestinationId.
		/// </summary>
		public List<string> AllowedLocations { get; } = new List<string>();

		public int MinTurnsInOnePlace { get; set; } = 2;

		public int MaxTurnsInOnePlace { get; set; } = 5;

		public WanderingActor(string internalId) : base(internalId)
		{
		}

		protected internal override void CreateFromDescription(GameEntityDescription desc)
		{
			base.CreateFromDescription(desc);

			// Space-separated room ids. Wandering starts only when this property is present.
			var locations = desc.GetProperty("allowedLocations", null);
			if (locations != null)
			{
				AllowedLocations.AddRange(locations.Split(' '));
				StartWandering();
			}
		}

		public void StartWandering()
		{
			// The daemon name must match the one OnEvent checks.
			SetDaemon("Wandering", 3);
		}

		public void StopWandering()
		{
			KillDaemon("Wandering");
		}

		protected override void OnEvent(string name)
		{
			if (name == "Wandering")
			{
				// Each "Wandering" event moves the actor with a 60% chance.
				if (GameState.Random.Next(100) < 60)
				{
					WanderNow();
				}
			}
			else
			{
				base.OnEvent(name);
			}
		}

		/// <summary>
		/// Candidates are non-secret exits leading to allowed rooms, and one is chosen uniformly.
		/// With none, the actor stays where it is.
		/// </summary>
		private void WanderNow()
		{
			var exits = Location.Exits;
			var possibleDirections = new List<RoomDirections>();
			foreach (var exit in exits)
			{
				if (!exit.Value.IsSecret)
				{
					if (AllowedLocations.Contains(exit.Value.DestinationId))
					{
						possibleDirections.Add(exit.Key);
					}
				}
			}

			if (possibleDirections.Count == 0)
			{
				return;
			}

			var d = possibleDirections[GameState.Random.Next(possibleDirections.Count)];
			var newLocation = GameState.Find<Room>(exits[d].DestinationId);
			EnterNewLocation(newLocation, d);
		}
	}
}
