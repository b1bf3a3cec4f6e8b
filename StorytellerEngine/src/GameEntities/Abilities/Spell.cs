/*
 * A spell is an ability that cannot be looked at and that redirects the switch-like verbs: turning
 * it on casts it, while turn and turn off only hint to cast it.
 */
namespace StorytellerEngine.GameEntities.Abilities
{
	public class Spell : ActorAbility
	{
		public Spell(string internalId)
			: base(internalId)
		{
		}

		protected override void SayLearnt()
		{
			Say($"[Learnt {{yellow}}{TheDesc}{{}}]");
		}

		#region "Verb handling events

		/// <summary>
		/// Examining gives whatever the base look-at handler produces, since this class's own
		/// OnLookAt only refuses.
		/// </summary>
		protected override bool OnExamine()
		{
			return base.OnLookAt();
		}

		protected override bool OnLookAt()
		{
			Say("Spells are inherently invisible and exist only in one's mind. You cannot look at them. Maybe you wanted to examine a spell?");
			return true;
		}

		protected override bool OnTurn()
		{
			SayNeedToCast();
			return true;
		}

		protected override bool OnTurnOff()
		{
			SayNeedToCast();
			return true;
		}

		protected override bool OnTurnOn()
		{
			return OnCast();
		}

		void SayNeedToCast()
		{
			Say("To use a spell you will need to {yellow}cast{} it.");
		}

		#endregion
	}
}
