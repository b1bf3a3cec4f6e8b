/*
 * Defines Lord Bradford as an actor worth 10 points for talking, whose TheDesc is simply his short
 * description.
 */
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Actors;

[Words("lord,bradford lord")]
public class LordBradford : Actor
{
    public LordBradford() : base(nameof(LordBradford))
    {
        ShortDescription = "Lord Bradford";

        LongDescription = @"A man in his forties. He is wearing a dark suit, which fits perfectly with his
long dark hair and green eyes. His face is elongated, pale and he looks awefully tired.";

        ScoreForTalking = 10;
    }

    /// <summary>
    /// Text that uses TheDesc gets the proper name as it stands.
    /// </summary>
    public override string TheDesc
    {
        get { return GetShortDescription(); }
    }
}
