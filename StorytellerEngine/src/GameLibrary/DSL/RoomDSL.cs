/*
 * Fluent helpers for putting actors into rooms and filling a room's exit dictionary. Every exit
 * helper stores a RoomExit that names its target room by class name as a string rather than
 * holding a reference to it, so the target must be findable by that exact name when the exit is
 * followed. The direction-specific helpers are the same as To with the direction fixed.
 */
using StorytellerEngine.GameEntities;
using System.Collections.Generic;

namespace StorytellerEngine.GameLibrary.DSL;

public static class RoomDSL
{
    /// <summary>
    /// Returns the room rather than the actor so further room calls can be chained. The actor
    /// carries out the move itself through EnterNewLocation, with no entry direction by default.
    /// </summary>
    public static TRoom AddActor<TRoom>(this TRoom room, Actor actor, RoomDirections entryDirection = RoomDirections.None)
        where TRoom : Room
    {
        actor.EnterNewLocation(room, entryDirection);

        return room;
    }

    /// <summary>
    /// Dictionary.Add throws ArgumentException if the direction already has an exit, so each
    /// direction can be set only once per dictionary. Every helper below shares this behavior.
    /// </summary>
    public static void To<T>(this Dictionary<RoomDirections, Room.RoomExit> exits, RoomDirections direction,
        ExitFlags flags = ExitFlags.None)
        where T : Room
    {
        // Example: exits.To<Cellar>(RoomDirections.Down) stores a RoomExit that targets "Cellar"
        // with ExitFlags.None.
        exits.Add(direction, new Room.RoomExit(typeof(T).Name, flags));
    }

    public static void DownTo<T>(this Dictionary<RoomDirections, Room.RoomExit> exits, ExitFlags flags = ExitFlags.None)
        where T : Room
    {
        exits.Add(RoomDirections.Down, new Room.RoomExit(typeof(T).Name, flags));
    }
    public static void UpTo<T>(this Dictionary<RoomDirections, Room.RoomExit> exits, ExitFlags flags = ExitFlags.None)
        where T : Room
    {
        exits.Add(RoomDirections.Up, new Room.RoomExit(typeof(T).Name, flags));
    }
    public static void InTo<T>(this Dictionary<RoomDirections, Room.RoomExit> exits, ExitFlags flags = ExitFlags.None)
        where T : Room
    {
        exits.Add(RoomDirections.In, new Room.RoomExit(typeof(T).Name, flags));
    }
    public static void OutTo<T>(this Dictionary<RoomDirections, Room.RoomExit> exits, ExitFlags flags = ExitFlags.None)
        where T : Room
    {
        exits.Add(RoomDirections.Out, new Room.RoomExit(typeof(T).Name, flags));
    }

    public static void NorthTo<T>(this Dictionary<RoomDirections, Room.RoomExit> exits, ExitFlags flags = ExitFlags.None)
        where T : Room
    {
        exits.Add(RoomDirections.North, new Room.RoomExit(typeof(T).Name, flags));
    }
    public static void NorthEastTo<T>(this Dictionary<RoomDirections, Room.RoomExit> exits, ExitFlags flags = ExitFlags.None)
        where T : Room
    {
        exits.Add(RoomDirections.NorthEast, new Room.RoomExit(typeof(T).Name, flags));
    }
    public static void EastTo<T>(this Dictionary<RoomDirections, Room.RoomExit> exits, ExitFlags flags = ExitFlags.None)
        where T : Room
    {
        exits.Add(RoomDirections.East, new Room.RoomExit(typeof(T).Name, flags));
    }
    public static void SouthEastTo<T>(this Dictionary<RoomDirections, Room.RoomExit> exits, ExitFlags flags = ExitFlags.None)
        where T : Room
    {
        exits.Add(RoomDirections.SouthEast, new Room.RoomExit(typeof(T).Name, flags));
    }
    public static void SouthTo<T>(this Dictionary<RoomDirections, Room.RoomExit> exits, ExitFlags flags = ExitFlags.None)
        where T : Room
    {
        exits.Add(RoomDirections.South, new Room.RoomExit(typeof(T).Name, flags));
    }
    public static void SouthWestTo<T>(this Dictionary<RoomDirections, Room.RoomExit> exits, ExitFlags flags = ExitFlags.None)
        where T : Room
    {
        exits.Add(RoomDirections.SouthWest, new Room.RoomExit(typeof(T).Name, flags));
    }
    public static void WestTo<T>(this Dictionary<RoomDirections, Room.RoomExit> exits, ExitFlags flags = ExitFlags.None)
        where T : Room
    {
        exits.Add(RoomDirections.West, new Room.RoomExit(typeof(T).Name, flags));
    }
    public static void NorthWestTo<T>(this Dictionary<RoomDirections, Room.RoomExit> exits, ExitFlags flags = ExitFlags.None)
        where T : Room
    {
        exits.Add(RoomDirections.NorthWest, new Room.RoomExit(typeof(T).Name, flags));
    }
}
