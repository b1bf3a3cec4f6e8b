/*
 * Data record for a named game event: its type, owning item, counter and when it last fired.
 */
namespace StorytellerEngine
{
    public sealed class GameEvent
    {
        public GameEvent()
        {
        }

        public string Name { get; set; }
        public int Counter { get; set; }
        public int LastFired { get; set; }
        public GameEventType Type { get; set; }
        public GameEntities.Item Owner { get; set; }
    }
}
