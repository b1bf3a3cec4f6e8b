/*
 * A fixed prop that starts locked and unlocks when the player types its code with "enter ... on"
 * or "enter ... into". A correct code clears its own Locked state. It also clears Locked on the
 * item named by UnlockTarget, if that item is lockable, and awards ScoreForUnlocking only once,
 * guarded by the "Unlocked" item flag. Wrong codes, and codes entered after unlocking, only
 * produce messages through virtual hooks that subclasses can override to change the wording.
 */
using System;
using StorytellerEngine.GameLibrary;
using StorytellerEngine.Utils;

namespace StorytellerEngine.GameEntities
{
    public class Keypad : Prop
    {
        public string Code { get; set; }
        public string UnlockTarget { get; set; } // a DOOR is expected


        public int ScoreForUnlocking { get; set; }

        public Keypad(string internalId) : base(internalId)
        {
            // Lockable plus Locked is the starting state that OnEnterOn tests. Without Locked,
            // every entry would go straight to the already-unlocked message.
            Flags |= ItemFlags.Lockable;
            State |= ItemState.Locked;
        }

        protected internal override void CreateFromDescription(GameEntityDescription desc)
        {
            base.CreateFromDescription(desc);
            Code = desc.GetProperty("code");
            // A missing "unlockscore" gives 0, which turns off the score award.
            ScoreForUnlocking = desc.GetIntProperty("unlockscore", 0);
            UnlockTarget = desc.GetProperty("target");
        }

        protected override bool OnUse()
        {
            Say($@"To use {TheDesc} You might want to try and enter a code using {{yellow}}enter [code] on {TheDesc}{{}} 
					where [code] is the code to enter.");
            return base.OnUse();
        }

        /// <summary>
        /// Entering into the keypad and entering on it behave the same.
        /// </summary>
        protected override bool OnEnterInto(string whatIsEntered)
        {
            return OnEnterOn(whatIsEntered);
        }

        /// <summary>
        /// Every branch returns true, so the command counts as handled whether the code was right
        /// or not.
        /// </summary>
        protected override bool OnEnterOn(string whatIsEntered)
        {
            if (HasState(ItemState.Locked))
            {
                // Exact, case-sensitive comparison: with Code "1234", the input "1234 " does not
                // match.
                if (Code == whatIsEntered)
                {
                    UnsetState(ItemState.Locked);
                    if (!string.IsNullOrEmpty(UnlockTarget))
                    {
                        var target = this.GameState.Find<Item>(UnlockTarget);
                        // A target id that finds nothing, or finds an item that is not lockable,
                        // is ignored; the keypad itself still unlocks.
                        if (target != null)
                        {
                            if (target.HasFlag(ItemFlags.Lockable))
                            {
                                target.UnsetState(ItemState.Locked);
                            }
                        }
                    }
                    UnlockedWithCode();
                    if (ScoreForUnlocking > 0)
                    {
                        // The item flag makes the score a one-time award, even if the correct code
                        // is accepted again later.
                        if (!HasItemFlag("Unlocked"))
                        {
                            SetItemFlag("Unlocked");
                            this.GameState.AddScore(ScoreForUnlocking);
                        }
                    }

                    return true;
                }
                EnteredWrongCode(whatIsEntered);
                return true;
            }
            EnteredCodeWhenAlreadyUnlocked();
            return true;
        }

        protected virtual void EnteredCodeWhenAlreadyUnlocked()
        {
            Say(TheDesc.Capitalize() + @" does not react to you pushing the buttons on it.");

        }

        protected virtual void EnteredWrongCode(string whatIsEntered)
        {
            Say($@"You enter {whatIsEntered} on {TheDesc}, it makes a long beep and a red led flashes. Wrong code maybe?");
        }

        protected virtual void UnlockedWithCode()
        {
            Say(TheDesc.Capitalize() + @" makes a chirping sound and a green led flashes.");
        }

    }
}
