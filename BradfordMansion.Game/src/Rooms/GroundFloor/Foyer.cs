/*
 * Entrance hall with seven exits and a guarded staircase. Going up is refused while the butler is
 * awake: the butler is brought into the hall with a warning, and a flag is recorded.
 * ExplainWhyCannotLeave then stays silent for up, because CanLeave has already printed the
 * refusal.
 */
using BradfordMansion.Game.Actors;
using BradfordMansion.Game.Items;
using BradfordMansion.Game.Rooms.SecondFloor;
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Rooms.GroundFloor
{
    public class Foyer : StorytellerEngine.GameEntities.InsideRoom
    {
        public Foyer() : base(nameof(Foyer))
        {
            ShortDescription = "Foyer";
            LongDescription = @"The foyer for the Bradford Mansion is done in a simple style.
                The walls are covered with wood panels. A large staircase leads up. 
                The main entrance is to the north, while there are doors to the east, southeast, south 
                and west.";

            Exits.OutTo<MansionDoor>(ExitFlags.Closed | ExitFlags.Locked);
            Exits.NorthTo<MansionDoor>();
            Exits.WestTo<DiningHall>();
            Exits.EastTo<SittingRoom>();
            Exits.SouthEastTo<GreatHall>();
            Exits.SouthTo<Terrace>();
            Exits.UpTo<SecondFloorLanding>();
        }

        public override bool CanLeave(RoomDirections exitDirection)
        {
            // Only up is special-cased, and the ButlerIsAsleep flag is the sole way past. Example:
            // with no flag and the butler in the dining hall, he is moved here and shouts. A
            // second try finds him already here and prints the shorter warning. Both tries return
            // false.
            if (exitDirection == RoomDirections.Up)
            {
                if (GameState.HasGameFlag("ButlerIsAsleep"))
                    return base.CanLeave(exitDirection);

                var butler = GameState.Find<Butler>();
                if (butler.Location != this)
                {
                    butler.EnterNewLocation(this, RoomDirections.South);
                    Say(@"The butler runs in front of you and shouts 'Stop!'.
							He is now blocking your way as he
							continues: 'You are not allowed to go upstairs!'");
                }
                else
                {
                    Say(@"The butler stands in front of you and says 'Stop! You are
							not allowed to go upstairs!'");
                }

                // Set on every refused try, whichever message was shown. Flag names are plain
                // strings, so any other code using this flag must spell it identically.
                GameState.SetGameFlag("TriedToGoUpstairs");

                return false;
            }
            return base.CanLeave(exitDirection);
        }

        public override void ExplainWhyCannotLeave(RoomDirections direction)
        {
            if(direction == RoomDirections.Up)
            {
                return;
            }

            base.ExplainWhyCannotLeave(direction);
        }
    }
}
