/*
 * Holds one process-wide context: a word dictionary, an English command parser and the game state,
 * with game and engine attached later. Reset replaces only the game state.
 */
namespace StorytellerEngine
{
    public sealed class GameContext 
    {
        public static GameContext Instance { get; } = new GameContext();
        public Parser.ParserDictionary Dictionary { get; private set; }

        public Parser.ICommandParser Parser { get; private set; }

        public GameState GameState { get; private set; }
        public GameLibrary.GameLib Game { get; internal set; }
        public Engine Engine { get; internal set; }

        private GameContext()
        {
            Dictionary = new StorytellerEngine.Parser.ParserDictionary();
            Parser = new StorytellerEngine.Parser.EnglishCommandParser();
            GameState = new GameState(this);
        }


        /// <summary>
        /// Dictionary and parser survive a reset.
        /// </summary>
        internal void Reset()
        {
            GameState = new GameState(this);
        }
    }
}
