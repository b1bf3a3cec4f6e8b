/*
 * Gives the engine named verb ids to compare against, as SystemCommands.Execute does with verb ==
 * Verbs.Quit. Every field holds 0 until registration sets it, so these comparisons only mean
 * something afterwards. An alias from ParserDictionary.RegisterVerbAlias shares its verb's id, so
 * one field covers every spelling.
 */
namespace StorytellerEngine.Parser.Dictionary;

/// <summary>
/// Word ids of the verbs, assigned when the parser registers them.
/// </summary>
public static class Verbs
{
    public static int Quit, Help, Load, Save, Restart, About, Score, Achievements, Set, Reset;
    public static int Superbrief, Verbose, Brief, Again, Wait;
    public static int North, Northeast, East, Southeast, South, Southwest, West, Northwest, Up, Down, In, Out;
    public static int Exits, Go, Look, Examine, Inventory, Take, Drop, Pick, Put, Give, Wear;
    public static int Dig, Force, Talk, Yell, Whisper, Open, Close, Lock, Unlock, Pull, Push, Use, Read, Fill;
    public static int Kick, Break, Replace, Fix, Pour, Lubricate, Clean, Search, Hide, Sit, Stand, Lie, Hit;
    public static int Drink, Eat, Steal, Pet, Tie, Untie, Cut, Climb, Cast, Brew, Spells, Turn, Flip, Enter;
}
