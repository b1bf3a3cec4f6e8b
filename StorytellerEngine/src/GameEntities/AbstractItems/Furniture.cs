/*
 * Lets the player sit or lie on or in a piece of furniture that carries the matching flag. Each
 * posture verb checks its flag, then EnterSubLocation does one of three things: it reports that
 * the player is already there, it switches posture while the player stays inside this furniture,
 * or it moves the player in from the surrounding location. The message helpers read the posture
 * back from the player's state, so they must run after that state is set. ActorSatDown and
 * ActorLayDown are empty hooks for subclasses.
 */
namespace StorytellerEngine.GameEntities.AbstractItems;

using static Utils.StringExtensions;

public class Furniture : Container
{
    public Furniture(string internalId)
        : base(internalId)
    {
    }

    #region "Event Handlers

    protected override bool OnSitOnto()
    {
        // Without the SitOn flag the verb goes to the base handler; EnterSubLocation either
        // returns true or throws, so only the flagged path reaches the hooks.
        if (!HasFlag(ItemFlags.SitOn))
            return base.OnSitOnto();
        
        if (EnterSubLocation(GameState.Player, ItemState.Sitting, ItemFlags.SitOn))
        {
            // This also runs when the player was already sitting here, because EnterSubLocation
            // returns true in that case too.
            ActorSatDown(GameState.Player);
            return true;
        }

        return base.OnSitOnto();
    }

    protected override bool OnSitInto()
    {
        if (!HasFlag(ItemFlags.SitIn))
            return base.OnSitInto();
        
        if (EnterSubLocation(GameState.Player, ItemState.Sitting, ItemFlags.SitIn))
        {
            ActorSatDown(GameState.Player);
            return true;
        }

        return base.OnSitInto();
    }

    protected override bool OnLieInto()
    {
        if (!HasFlag(ItemFlags.LieIn))
            return base.OnLieInto();
        
        if (EnterSubLocation(GameState.Player, ItemState.Lying, ItemFlags.LieIn))
        {
            ActorLayDown(GameState.Player);
            return true;
        }

        return base.OnLieInto();
    }

    protected override bool OnLieOnto()
    {
        if (!HasFlag(ItemFlags.LieOn))
            return base.OnLieOnto();
        
        if (EnterSubLocation(GameState.Player, ItemState.Lying, ItemFlags.LieOn))
        {
            ActorLayDown(GameState.Player);
            return true;
        }

        return base.OnLieOnto();
    }

    #endregion

    #region Private

    private bool EnterSubLocation(Actor actor, ItemState subLocationState, ItemFlags subLocation)
    {
        // Same furniture and same posture means nothing changes; only the player gets a message,
        // and other actors pass silently.
        if (actor.Container == this && actor.HasState(subLocationState))
        {
            if (actor is PlayerActor)
                SayAlreadyInSubLocation(subLocation);
            
            return true;
        }

        if (actor.Container == this && !actor.HasState(subLocationState))
        {
            // Both postures are cleared before the new one is set, so sitting on a bed and then
            // lying on it leaves only Lying.
            actor.UnsetState(ItemState.Sitting | ItemState.Lying);
            actor.SetState(subLocationState);
            
            if (actor is PlayerActor)
            {
                SayEnteredSubLocation(subLocation);
                GameState.Player.AfterChangeSubLocation();
            }

        }
        else if (Container == actor.Location)
        {
            // An actor may enter only from the location that holds this furniture; any other
            // placement makes the method throw.
            AddContent(actor);
            actor.SetState(subLocationState);
            
            if (actor is PlayerActor)
            {
                SayEnteredSubLocation(subLocation);
                GameState.Player.AfterChangeSubLocation();
            }
        }
        else
            throw new InvalidOperationException("Something is not quite right, furniture location is not where player is.");

        return true;
    }

    #endregion

    #region "Player overrides

    protected virtual void SayEnteredSubLocation(ItemFlags subLocation)
    {
        var verb = "";
        
        if (GameState.Player.HasState(ItemState.Sitting))
            verb = "sit";
        else if (GameState.Player.HasState(ItemState.Lying))
            verb = "lie";
        else throw new InvalidOperationException();

        var sublocation = "";

        // The flags pick the preposition, with the on-flags checked first: a Bed entered with
        // LieOn while lying prints "You lie on" followed by TheDesc.
        if ((subLocation & (ItemFlags.LieOn | ItemFlags.SitOn)) > 0)
            sublocation = "on";
        else if ((subLocation & (ItemFlags.LieIn | ItemFlags.SitIn)) > 0)
            sublocation = "in";
        else throw new InvalidOperationException();

        Say($"You {verb} {sublocation} {TheDesc}.");
    }

    protected virtual void SayAlreadyInSubLocation(ItemFlags subLocation)
    {
        var verb = "";
        
        if (GameState.Player.HasState(ItemState.Sitting))
            verb = "sitting";
        else if (GameState.Player.HasState(ItemState.Lying))
            verb = "lying";
        else throw new InvalidOperationException();

        var sublocation = "";

        if ((subLocation & (ItemFlags.LieOn | ItemFlags.SitOn)) > 0)
            sublocation = "on";
        else if ((subLocation & (ItemFlags.LieIn | ItemFlags.SitIn)) > 0)
            sublocation = "in";
        else throw new InvalidOperationException();

        Say($"You are already {verb} {sublocation} {TheDesc}.");
    }

    #endregion

    #region "Furniture events

    protected virtual void ActorSatDown(Actor actor)
    {
    }

    protected virtual void ActorLayDown(Actor actor)
    {
    }

    #endregion
}
