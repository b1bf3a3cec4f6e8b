using StorytellerEngine.GameLibrary;

namespace StorytellerEngine.GameEntities.Abilities;

using static Utils.StringExtensions;

/// <summary>
/// Represents an ability, spell or a class an actor can learn.
/// </summary>
public class ActorAbility : Item
{
    /// <summary>
    /// Points to score for learning this ability.
    /// </summary>
    public int ScoreForLearning { get; set; }
    
    /// <summary>
    /// An achievement to reach when learning ability.
    /// </summary>
    public string AchievementForLearning { get; set; }
    
    /// <summary>
    /// Description of how to use the ability. Is put into the descriptions of this ability.
    /// </summary>
    public string UsageDescription { get; set; }
    
    public ActorAbility(string internalId)
        : base(internalId)
    {
        // Assigns instead of OR-ing, so any flags set by the base constructor are replaced by
        // Fixed | Ability.
        Flags = ItemFlags.Fixed | ItemFlags.Ability;
    }

    protected internal override void CreateFromDescription(GameEntityDescription desc)
    {
        base.CreateFromDescription(desc);

        // A missing learnscore defaults to 0, but a non-numeric value makes int.Parse throw a
        // FormatException.
        ScoreForLearning = int.Parse(desc.GetProperty("learnscore", "0"));
        AchievementForLearning = desc.GetProperty("learnachievement");
        UsageDescription = desc.GetProperty("udesc");
    }

    #region "Item event handling

    /// <summary>
    /// Each handler returns true, marking the verb as handled, so an ability can never leave its
    /// holder by any of these routes.
    /// </summary>
    protected override bool OnDrop()
    {
        Say($"You shake your head but {TheDesc} refuses to leave it. No way to get rid of knowledge!");
        return true;
    }

    protected override bool OnTakeOff()
    {
        SayCannotBeUnlearnt();
        return true;
    }

    protected override bool OnPutBehind(Item indirectObject)
    {
        SayCannotBeUnlearnt();
        return true;
    }

    protected override bool OnPutInto(Item indirectObject)
    {
        SayCannotBeUnlearnt();

        return true;
    }

    protected override bool OnPutOnto(Item indirectObject)
    {
        SayCannotBeUnlearnt();

        return true;
    }

    protected override bool OnPutUnder(Item indirectObject)
    {
        SayCannotBeUnlearnt();

        return true;
    }

    private void SayCannotBeUnlearnt() => Say($"Once learnt, there is no way to forget {TheDesc}, no matter the method you attempt.");

    protected override bool OnSteal()
    {
        Say($"You already learnt {TheDesc}. And by the way, why would you want to steal knowledge?");
        return true;
    }
    
    protected virtual bool OnLearn()
    {
        SayLearnt();

        // Only a positive score is awarded. Score and achievement use separate Once keys, so each
        // is tracked on its own.
        if (ScoreForLearning > 0)
            Once("LearnScore", () => GameState.AddScore(ScoreForLearning));

        if (!string.IsNullOrEmpty(AchievementForLearning))
            Once("LearnAchievement", () => GameState.Achieve(AchievementForLearning));
        
        return true;
    }

    protected virtual void SayLearnt()
    {
        // Doubled braces in the interpolated string produce literal {yellow} and {} markup around
        // the name.
        Say($"[Learnt {{yellow}}{TheDesc}{{}} ability]");
    }
    #endregion

    /// <summary>
    /// The description of this ability in a list of abilities. Defaults to TheDesc in green. Each object can represent
    /// itself in a special way for the list.
    /// </summary>
    public virtual string AbilityInListDescription => $"{{green}}{TheDesc}{{}}";

    /// <summary>
    /// Internal only.
    /// </summary>
    internal void AbilityLearnt(Actor learnByActor)
    {
        // Goes straight to OnLearn, so subclasses change learning by overriding OnLearn or
        // SayLearnt.
        OnLearn();
    }
}
