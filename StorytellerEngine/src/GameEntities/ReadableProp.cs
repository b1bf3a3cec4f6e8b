/*
 * A fixed prop whose read text comes from the "readdesc" property, falling back to the long
 * description. Use counts as read. Reading can award ScoreForReading once, tracked by Once under
 * the name "Read".
 */
using StorytellerEngine.GameLibrary;
using StorytellerEngine.Utils;

namespace StorytellerEngine.GameEntities
{
    public class ReadableProp : Prop
    {
        public string ReadDescription { get; set; }


        public int ScoreForReading { get; set; }

        public ReadableProp(string internalId) : base(internalId)
        {

        }

        protected internal override void CreateFromDescription(GameEntityDescription desc)
        {
            base.CreateFromDescription(desc);
            ReadDescription = desc.GetProperty("readdesc") ?? LongDescription;
            ScoreForReading = desc.GetIntProperty("readscore", 0);
        }

        protected override bool OnUse()
        {
            return OnRead();
        }
        protected override bool OnRead()
        {
            Say(ReadDescription);
            // A missing or zero readscore skips the award entirely.
            if (ScoreForReading > 0)
            {
                Once("Read", () =>
                {
                    // add score ONCE only
                    this.GameState.AddScore(ScoreForReading);
                });
            }
            return true;
        }


    }
}
