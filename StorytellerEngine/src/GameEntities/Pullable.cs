/*
 * A fixed, unlisted item with two positions, kept in the Pulled state. Pull sets the state and
 * push clears it, and each calls its virtual hook (AfterPulled, AfterPushed) only when the
 * position actually changes. Repeating the same action only reports the current position, and use
 * only explains the two commands.
 */
using System;
using StorytellerEngine.GameEntities;
using StorytellerEngine.Utils;

namespace StorytellerEngine.GameEntities
{
    public class Pullable : Item
    {
        public Pullable(string internalId) : base(internalId)
        {
            Flags |= ItemFlags.Fixed | ItemFlags.Silent;
        }

        protected override bool OnUse()
        {
            Say($@"To use {TheDesc} you will need to either {{yellow}}pull {TheDesc}{{}} or {{yellow}}push {TheDesc}{{}}");
            return true;
        }

        protected override bool OnPull()
        {
            if (!HasState(ItemState.Pulled))
            {
                SetState(ItemState.Pulled);
                Say("You pull " + TheDesc + ".");
                AfterPulled();
            }
            else
            {
                Say(TheDesc.Capitalize() + " " + IsOrAre + " already pulled!");
            }

            return true;
        }

        protected override bool OnPush()
        {
            if (HasState(ItemState.Pulled))
            {
                UnsetState(ItemState.Pulled);
                Say("You push " + TheDesc + ".");
                AfterPushed();
            }
            else
            {
                Say(TheDesc.Capitalize() + " " + IsOrAre + " already pushed back into place!");
            }

            return true;


        }

        /// <summary>
        /// Override point for pull effects; it runs after the state change and message, and not on
        /// a repeated pull.
        /// </summary>
        protected virtual void AfterPulled()
        {

        }

        protected virtual void AfterPushed()
        {

        }
    }
}
