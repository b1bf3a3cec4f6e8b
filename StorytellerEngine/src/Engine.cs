/*
 * Runs a text adventure. It wires a game library, screen, storage and optional UI and debug
 * services into the shared game context, routes player input to its text parser and writes all
 * output through Say, and it also manages saving, restoring, endings and dialogs. Construction
 * resets the context and builds the game world before the engine's own parser exists, and every
 * reset re-applies achievement progress kept in a separate file. Saves are JSON text stored as
 * UTF-8 under the save name plus .sav, and each load is checked against the game's save version.
 * Dialogs run through a runner that walks instructions, collects numbered player choices and
 * switches the parser between dialog and normal mode, while the engine state moves from Running to
 * Ended to Terminated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using StorytellerEngine.Dialog;
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary;
using StorytellerEngine.Parser;
using StorytellerEngine.Services;
using StorytellerEngine.Utils;

namespace StorytellerEngine
{
    /// <summary>
    /// Owns the engine state and every service. Input enters through ProcessInput, and all text
    /// leaves through Say, which also mirrors each line to the debug service when one is given.
    /// </summary>
    public class Engine : CommandHandler
    {
        /// <summary>
        /// Save name of the automatic save. SaveGame and RestoreSavedGame append .sav to it, which
        /// yields the file name in the next constant.
        /// </summary>
        internal const string AutoSaveGame = "@auto@";
        /// <summary>
        /// Used where Storage is queried directly without the suffix being added, so it must stay
        /// equal to AutoSaveGame plus .sav.
        /// </summary>
        internal const string AutoSaveGameWithExtension = "@auto@.sav";
        /// <summary>
        /// Achievement progress lives in its own file, apart from every save, so it survives
        /// restarts and restores.
        /// </summary>
        internal const string AchievementsFile = "achievements.dat";

        /// <summary>
        /// Null when Create gets no debug service; Say reaches it only through the null-conditional
        /// operator.
        /// </summary>
        private readonly IDebugService debug;

        /// <summary>
        /// True for both Running and Ended, and only Terminated makes it false. IsGameRunning, by
        /// contrast, turns false as soon as the game has Ended.
        /// </summary>
        public bool        IsEngineRunning => State != EngineState.Terminated;
        public bool        IsGameRunning => State == EngineState.Running;

        public GameContext Context { get; }
        internal IScreenService          Screen { get; }
        internal IStorageService         Storage { get; }
        internal IUIIntegrationService   UIIntegration { get; }
        /// <summary>
        /// Null until the first StartDialog; RunDialog reads it without a null check.
        /// </summary>
        internal EngineDialogRunner?      CurrentDialog { get; private set; }
        /// <summary>
        /// The engine's own parser, created at the end of the constructor and distinct from
        /// Context.Parser, which is initialized earlier.
        /// </summary>
        internal EngineTextParser        Parser { get; }
        public   EngineState             State { get; internal set; } = EngineState.Running;
        public   EngineSettings          Settings { get; } = new();

        /// <summary>
        /// Help texts keyed by topic name. The dictionary is mutable, so entries can be added or
        /// replaced. The texts embed brace markup tags, CRLF breaks and leading tabs or spaces
        /// exactly as written.
        /// </summary>
        public IDictionary<string, string> HelpTopics { get; } = new Dictionary<string, string>
        {
            ["__main"] =
                "This is a classic text adventure game where you interact \r\n" +
                "                    with the game using text commands (also called parser based game).\r\n" +
                "\t\t\t\t\tWhile there are many commands that the game will understand, you can get by using\r\n" +
                "\t\t\t\t\tonly a handful of them. Don't be afraid to experiment, the game was designed so\r\n" +
                "\t\t\t\t\tthat you wouldn't be able to get stuck or get killed :-)\r\n" +
                "\r\n" +
                "                    To move around, use movement commands: {yellow}north{} or {yellow}southwest{} or maybe\r\n" +
                "                    {yellow}up{} or {yellow}down{} if there are stairs. You can\r\n" +
                "                    also just type {yellow}n{} or {yellow}sw{} respectively.\r\n" +
                "\t\t\t\t\tType {yellow}help movement{} to learn more!\r\n" +
                "\r\n" +
                "                    You can interact with things using the following verbs: {yellow}open, close, unlock,\r\n" +
                "                    push, pull, use, take, drop, give{} - see further topics below.\r\n" +
                "\t\t\t\t\tType {yellow}help inventory{} or {yellow}help interactions{} for more information.\r\n" +
                "\r\n" +
                "                    To check your inventory type {yellow}inventory{} or just {yellow}i{}.\r\n" +
                "\r\n" +
                "\t\t\t\t\tThere are many verbs\t\t\t\r\n" +
                "\t\t\t\t\tthat you might encounter or come across or just explore. The text will\r\n" +
                "\t\t\t\t\trefer to verbs you can use in {yellow}yellow{} inside the descriptions. Feel free to also\r\n" +
                "\t\t\t\t\tjust experiment on your own.\r\n" +
                "\r\n" +
                "\t\t\t\t\tType {yellow}score{} to see your score\r\n" +
                "\t\t\t\t\tand {yellow}about{} to see information about the game. \r\n" +
                "\r\n" +
                "\t\t\t\t\tYou can {yellow}save{} or {yellow}load{} your game. More info in the {cyan}saveload{} topic!\r\n" +
                "\r\n" +
                "                    Further help topics are available by typing: {yellow}help topic{} where topic is something you\r\n" +
                "                    want to know more about.\r\n" +
                "\r\n" +
                "\t\t\t\t\tAvailable topics: {cyan}look, movement, inventory, interactions, look, \r\n" +
                "                    talking, waiting, shortcommands, saveload{}\r\n" +
                "\r\n" +
                "\r\n" +
                "                    Have fun!",
            ["movement"] =
                "Movement in the game is done using the 8 directions of the compass\r\n" +
                "\t\t\t\t\t- which are: {yellow}north, northeast, east, southeast, south, southwest, west, northwest{} and of\r\n" +
                "\t\t\t\t\tcourse the shorter versions, {yellow}n, ne, e, se, s, sw, w, nw{}\r\n" +
                "\r\n" +
                "\t\t\t\t\tYou can also use (in certain places) {yellow}up, down, in, out{} - the text will guide you\r\n" +
                "\t\t\t\t\ton which one to use.\r\n" +
                "\r\n" +
                "\t\t\t\t\tType {yellow}exits{} to see a list of visible exits. You can\r\n" +
                "\t\t\t\t\talso {yellow}enter something{}, like a door or a building if you call it by name.\r\n" +
                "\r\n" +
                "\t\t\t\t\tYour way may be blocked - by a door, person or other thing. You will need to solve the\r\n" +
                "\t\t\t\t\tsituation to go that way.\r\n" +
                "\r\n" +
                "\t\t\t\t\tExamine other help topics: {cyan}interactions{} and {cyan}talking{} for further information.",
            ["waiting"] =
                "To wait a turn, use the {yellow}wait{} or {yellow}z{} command.\r\n" +
                "\t\t\t\t\tThis will do nothing just pass\r\n" +
                "\t\t\t\t\tthe time. You can use this command to wait for something to happen.\r\n" +
                "\r\n" +
                "\t\t\t\t\tTime also passes if you do something.",
            ["interactions"] =
                "When you find something of interest, be sure to {yellow}look at the object{} or\r\n" +
                "\t\t\t\t\t{yellow}examine the thing{} to take a closer look. Sometimes you will need to {yellow}read the object{}\r\n" +
                "\t\t\t\t\tin order to gain some information. Sometimes things are closed, and you need to {yellow}open the object{}\r\n" +
                "\t\t\t\t\tor even find a key and {yellow}unlock the object with the key{}\r\n" +
                "\r\n" +
                "\t\t\t\t\tIf you think the object might be of use, you can try to {yellow}take the thing{} to pick it up.\r\n" +
                "\t\t\t\t\tIf you don't want it any longer, then just {yellow}drop the object{} to get rid of it. There are\r\n" +
                "\t\t\t\t\tmany containers in the game, and you might be able to {yellow}put object into something{} for example.\r\n" +
                "\t\t\t\t\tSometimes you might want to give another character something. In this case you can {yellow}give the something\r\n" +
                "\t\t\t\t\tto the another character{} to accomplish this.\r\n" +
                "\r\n" +
                "\t\t\t\t\tIf you want to combine some things, you can try to {yellow}use object with another object{} and see\r\n" +
                "\t\t\t\t\twhat happens. The {yellow}use{} word can be used for most interactions, although if you feel adventureous\r\n" +
                "\t\t\t\t\tyou might want to find alternate verbs for usages :-)",
            ["saveload"] =
                "# Saving and loading the game\r\n" +
                "\r\n" +
                "\t\t\t\t\tUse the {yellow}save name{} command to save your progress to disk. Name is any name you want to give\r\n" +
                "\t\t\t\t\tyour save file (you can have many, although the game was designed that there are no dead ends, and so\r\n" +
                "\t\t\t\t\tyou should be able to get by using only a single save game). The name can contains letters and numbers,\r\n" +
                "\t\t\t\t\tbut no path.\r\n" +
                "\r\n" +
                "\t\t\t\t\tLater - at any point - you can restore your progres by using {yellow}restore name{} where name is of course\r\n" +
                "\t\t\t\t\tthe same name you used to save the game. If you forgot the name, no worries, just type {yellow}restore{} without the\r\n" +
                "\t\t\t\t\tname, and the game will list all the saves.\r\n" +
                "\r\n" +
                "\t\t\t\t\tYou can also {yellow}restart{} at any moment to start all over again. If you want to, for some reason.",
            ["inventory"] =
                "Inventory management is very important in an adventure game. Through the\r\n" +
                "                    different items you can interact with the game and solve puzzles.\r\n" +
                "\r\n" +
                "                    When you see something called out for, either at the end of the description of the \r\n" +
                "                    room or embedded inside the description you can always {yellow}examine{} it or \r\n" +
                "                    {yellow}look at{} it. If you just type {yellow}look{} without anything else, it will\r\n" +
                "                    display the room description again.\r\n" +
                "\r\n" +
                "                    If you see something you might want, you can try to {yellow}take{} it. This will \r\n" +
                "                    take the item and you will be carrying it around. You can always take a look at what\r\n" +
                "                    you have with you by typing {yellow}inventory{} or {yellow}i{} for short.\r\n" +
                "\r\n" +
                "                    If you do not want something, you can {yellow}drop{} it.\r\n" +
                "\r\n" +
                "                    If you do not want to go verb hunting, you can always try\r\n" +
                "\t\t\t\t\tthe {yellow}use ... with ...{} or the {yellow}use ... on ...{} constructs.",
            ["talking"] =
                "To talk with another character use the {yellow}talk to ...{} construct.\r\n" +
                "\t\t\t\t\tYou should not specify the topic or try to ask about things\r\n" +
                "                    using the command interface.\r\n" +
                "\r\n" +
                "                    When the dialog begins, you will be presented with choices to talk with the character\r\n" +
                "                    about. Simply press the corresponding number on the keyboard to select that choice.\r\n" +
                "\r\n" +
                "                    You might want to return to some people and talk with them again, because the choices\r\n" +
                "                    might change based on what you have discovered.",
            ["shortcommands"] =
                "For some commands there exist a short form version.\r\n" +
                "\r\n" +
                "For directions you can use the first letter of the direction. Like {yellow}n{} for {yellow}north{} or\r\n" +
                "{yellow}se{} for {yellow}southeast{}.\r\n" +
                "\r\n" +
                "You can {yellow}wait{} or {yellow}z{}.\r\n" +
                "$\r\n" +
                "You can see what you carry with {yellow}inventory{} or {yellow}i{}.\r\n" +
                "$\r\n" +
                "To describe the room again use {yellow}look{} or {yellow}l{}.\r\n" +
                "$\r\n" +
                "You can take a look at something with {yellow}examine{} or {yellow}x{}.",
            ["look"] =
                "# The look command\r\n" +
                "$\r\n" +
                "In order to see your surroundings, the game will print out the description of the room when you first\r\n" +
                "enter a room. On subsequent visits, only the room name will be printed (along with any relevant\r\n" +
                "information on the contents.\r\n" +
                "\r\n" +
                "To display the full description again, you can use the {yellow}look{} command, or {yellow}l{} for short.\r\n" +
                "\r\n" +
                "You can also change this behavior.\r\n" +
                "\r\n" +
                "Type {yellow}set alwayslong{} to always display the long description.\r\n" +
                "$\r\n" +
                "Type {yellow}set alwaysshort{} to always display the short description.\r\n" +
                "$\r\n" +
                "Type {yellow}set firstlong{} for the default behavior.\r\n" +
                "\r\n" +
                "Even when reading a short description, you can use the {yellow}exits{} command to check which exits are\r\n" +
                "available to you.",
            ["exits"] =
                "# The exits command\r\n" +
                "$\r\n" +
                "This command will show all visible exits to you. If an exit is not visible or not known about, it will not be\r\n" +
                "reported by this command, so you cannot use it to cheat. Also, some exits might not be printed by this command, so if you are\r\n" +
                "really stuck, you might want to {yellow}look{} around again.\r\n" +
                "$\r\n" +
                "If you want to always show the exits, type {yellow}set alwaysexits{}.\r\n" +
                "$\r\n" +
                "To go back to the default behavior type {yellow}set neverexits{}. Exits will not be printed by default.",
            ["achievements"] =
                "#Achievements\r\n" +
                "\r\n" +
                "The game might contain achievements. Achievements measure your accomplishments in the game. When you pass certain milestones, the\r\n" +
                "game will inform you that you have completed an achievement. You can check these by using the {yellow}achievements{} or\r\n" +
                "{yellow}ach{} command.\r\n" +
                "\r\n" +
                "Some achievements you will know beforehand, but some hidden ones will not be listed or shown by this command. There can even be\r\n" +
                "achievements that will require you to restart the game and play through in a different way. That is to stay, you might not be\r\n" +
                "able to achieve all achievements in one playthrough.\r\n" +
                "\r\n" +
                "Because of this, achievements are saved separate from the save game. This also means that if somene else wants to experience the\r\n" +
                "game and achievements, you will need to reset the achievements. This will clear out the achievement bookkeeping in the game and you\r\n" +
                "can start achieving them from the start again. To reset achievements use the\r\n" +
                "{yellow}reset achievements{} command.\r\n" +
                "\r\n" +
                "Please note that if you continue playing after the reset, or restore an old game after the reset, achievements\r\n" +
                "might get restored."
        };

        /// <summary>
        /// Services are stored before ResetGame because world setup ends in
        /// RestoreAchievementProgress, which reads Storage. The constructor is private, so
        /// instances come only from Create.
        /// </summary>
        private Engine(GameLib game, 
            IScreenService screen, 
            IStorageService storage, 
            IUIIntegrationService? integration,
            IDebugService? debug)
        {
            Screen = screen;
            Storage = storage;
            this.debug = debug;
            UIIntegration = integration;

            Context = GameContext.Instance;  // bootstrap the Context
            Context.Game = game;
            Context.Engine = this;

            // The game MIGHT load up some GameState related data -- in which case we would not be able to initialize
            // the Parser instance... but keeping it outside of the Context brings other problems in the rest of the
            // code. Ex: AddChoice and some of the Escape handling is tied to the Parser.
            // the state initializations in that case use a dummy instance :-/
            Context.Parser.Initialize(Context);

            // Builds the complete game world here, so a fresh Engine is ready for StartNewGame or
            // RestoreSavedGame.
            ResetGame();

            // Created last, after the world exists; the possibly null debug service is passed on
            // to it.
            Parser = new EngineTextParser(this, debug);
        }

        /// <summary>
        /// The only way to build an Engine; uiIntegration and debug may be left null.
        /// </summary>
        public static Engine Create(
            GameLib game, 
            IScreenService screen, 
            IStorageService storage, 
            IUIIntegrationService? uiIntegration = null, 
            IDebugService? debug = null)
        {
            return new Engine(game, screen, storage, uiIntegration, debug);
        }

        /// <summary>
        /// Clears the shared context and rebuilds the world from scratch. The constructor, a save
        /// restore and each automation loop call it, and each call re-applies achievement progress
        /// from the achievements file.
        /// </summary>
        public void ResetGame()
        {
            Context.Reset();
            InitializeGame();
        }

        private void InitializeGame()
        {
            // Order is IMPORTANT HERE!
            Context.GameState.MaxScore = Context.Game.Info.MaxScore;           // setup the gamestate
            Context.Game.InitializeGameWorld(Context.GameState);        // instantiate the game world. This sets up the locations (rooms) and items and actors
            Context.GameState.SetupDoors();                             // sets up the door interconnections between locations
            Context.GameState.SetupPlayer();                            // instantiates the player
            Context.GameState.SetupTimeCounter();                       // sets up various stuff
            Context.GameState.SetupAchievements();                      // initializes the achievement parts
            RestoreAchievementProgress();                               // if there are any achievements achieved, this will restore them
        }

        public void StartNewGame(bool prompt = true, bool autoLoad = false)
        {
            if (autoLoad && Storage.Exists(AutoSaveGameWithExtension) )
            {
                Say("{cyan}Restoring an automatically saved game. If you want a new game instead, just execute the {yellow}restart{cyan} command.{}\n#\n#");
                // suppressOutput hides the Restoring line, since the message just printed already
                // explains what is happening.
                RestoreSavedGame(AutoSaveGame, false, true);
                return;
            }

            Context.Game.OnStartNewGame(Context.GameState);
            Say(Context.Game.Info.GetIntroText());
            Say("");

            Context.GameState.PutPlayerInStartLocation();
            if (prompt) Screen.ShowPrompt();
        }

        public void RestoreSavedGame(string savenameWithoutExtension, bool invokedAsCommand = false, bool suppressOutput = false)
        {
            string saveFilename = savenameWithoutExtension+ ".sav";
            if (!Storage.Exists(saveFilename) )
            {
                Say("{red}Did not find save game with the name: "+ savenameWithoutExtension+" - please check!{}");
                return;
            }
            if (!invokedAsCommand)
            {
                Say("{white}" + Context.Game.Info.Title + "{}");
                Say(Context.Game.Info.Copyright);
                Say("");
            }

            if (!suppressOutput)
            {
                Say("Restoring {green}'"+ savenameWithoutExtension+"'{} ...");
                Say("");
            }

            string saveData = LoadStringFromFile(saveFilename);

            // The JSON is turned back into GameStateData; the version check in RestoreGameState
            // runs before anything in the current game is changed.
            GameStateData saveModel = JsonConvert.DeserializeObject<GameStateData>(saveData);
            RestoreGameState(saveModel);

            if (!invokedAsCommand) Screen.ShowPrompt();
        }

        /// <summary>
        /// A null or differing SaveGameVersion stops here and leaves the running game as it was.
        /// Otherwise ResetGame rebuilds the world first, so the saved data is applied over a fresh
        /// world rather than the current one. The player is then put back into the restored
        /// location by its id.
        /// </summary>
        private void RestoreGameState(GameStateData saveData)
        {
            if (saveData.SaveGameVersion == null || saveData.SaveGameVersion != Context.Game.Info.SaveGameVersion)
            {
                Say("{red}Could not restore save game - it was saved with an incompatible version of the game{}.");
                return;
            }
            ResetGame();
            Context.GameState.Restore(saveData);
            Context.GameState.PutPlayerInLocation(Context.GameState.Player.Location.InternalId);
        }

        /// <summary>
        /// Uses force, so an existing autosave is overwritten without the yes/no question and
        /// without any messages.
        /// </summary>
        internal void MakeAutoSave()
        {
            SaveGame(AutoSaveGame, true);
        }

        /// <summary>
        /// Without force, an existing file triggers a yes/no question. The write then happens only
        /// inside the callback given to Parser.WaitForYesNo, so this method returns before anything
        /// is saved.
        /// </summary>
        internal void SaveGame(string savename, bool force = false)
        {
            string saveFilename = savename + ".sav";

            if (!force && Storage.Exists(saveFilename))
            {
                Say($"The save file {{green}}'{savename}'{{}} already exists, overwrite (yes/no)?");
                
                Parser.WaitForYesNo(() => {
                    DoSaveGame(savename);
                });
                return;
            }

            DoSaveGame(savename);

            // Local function shared by both paths. It serializes GameState.Save() to JSON, writes
            // it to saveFilename from the enclosing scope and prints progress only when not
            // forced.
            void DoSaveGame(string saveName)
            {
                if (!force) Say($"Saving {{green}}'{saveName}'{{}} ...");
                var serializableState = Context.GameState.Save();
                string data = JsonConvert.SerializeObject(serializableState);
                SaveStringToFile(saveFilename, data);
                if (!force) Say("{green}Done.{}");
            }
        }

        /// <summary>
        /// Accepts runs of word characters separated by single whitespace characters, with nothing
        /// before or after them. For example, 'slot 2' and 'my_game' pass, while '', ' a', 'a  b',
        /// 'a/b' and 'a.sav' fail. The autosave name contains @, so it fails too.
        /// </summary>
        public static bool IsValidSaveName(string saveName)
        {
            return Regex.IsMatch(saveName, "^\\w+(?:\\s\\w+)*$");
        }

        /// <summary>
        /// Validates the name first, so an invalid name gets false without Storage being touched.
        /// </summary>
        public bool IsSavedGame(string saveName)
        {
            if (!IsValidSaveName(saveName)) return false;
            string saveFilename = saveName + ".sav";
            return Storage.Exists(saveFilename);
        }

        /// <summary>
        /// Decodes the stored bytes as UTF-8, the same encoding SaveStringToFile writes with.
        /// </summary>
        private string LoadStringFromFile(string filename)
        {
            var bytes = Storage.LoadFile(filename);
            return Encoding.UTF8.GetString(bytes);
        }

        private void SaveStringToFile(string filename, string data)
        {
            Storage.SaveFile(filename, Encoding.UTF8.GetBytes(data));
        }

        /// <summary>
        /// Marks the engine terminated and notifies the UI before the farewell is printed. The
        /// autosave is then deleted only when Settings.AutoSave is on.
        /// </summary>
        internal void OnQuitCommand()
        {
            TerminateEngine();
            Say("{green}Bye!{}");
            RemoveAutoSave();
        }

        /// <summary>
        /// Unlike TerminateEngine, this does not notify the UI integration.
        /// </summary>
        private void EndGame()
        {
            State = EngineState.Ended;
        }

        /// <summary>
        /// The only place that reports a state change to the optional UI integration.
        /// </summary>
        private void TerminateEngine()
        {
            State = EngineState.Terminated;
            UIIntegration?.OnEngineStateChanged(State);
        }

        internal void RemoveAutoSave()
        {
            if (Settings.AutoSave)
            {
                Storage.RemoveFile(AutoSaveGameWithExtension);
            }
        }

        /// <summary>
        /// Calls the game's end hook, then prints the epilogue, the score and, when the game has
        /// achievements, the achievement list. On a screen that can pause, the state becomes Ended,
        /// and termination and autosave removal wait for ENTER through the parser callback.
        /// Otherwise the state passes through Ended straight to Terminated.
        /// </summary>
        public void TheEnd()
        {
            Context.Game.OnTheEnd(Context.GameState);
            Say();
            Say(Context.Game.Info.GetEpilogueText());
            Say();
            Parser.SystemCommands.ShowScore(false);
            Say();
            if (Context.Game.Info.HasAchievements)
            {
                Parser.SystemCommands.OnAchievements(null);
                Say();
            }

            if (Screen.SupportPausing )
            {
                Say("Press ENTER to exit the game.");
                EndGame();
                Parser.WaitForEnter(()=>{
                    Say("{green}Ok, bye.{}");
                    TerminateEngine();
                    RemoveAutoSave();
                });
            } else
            {
                Say("{green}The End.{}");
                EndGame();
                RemoveAutoSave();
                TerminateEngine();
            }
        }

        /// <summary>
        /// Lets every non-player actor in the player's location idle, then advances the game state.
        /// ToArray takes a snapshot first, so the loop walks a fixed list even if an actor's OnIdle
        /// changes the location's contents.
        /// </summary>
        internal void Update()
        {
            var actorsInPlayerLocation = Context.GameState.Player.Location.Contents.OfType<Actor>().Where(a => !(a is PlayerActor)).ToArray();

            foreach (var actor in actorsInPlayerLocation)
            {
                actor.OnIdle();
            }

            Context.GameState.Update();
        }

        /// <summary>
        /// Terminates without printing anything or removing the autosave, unlike the quit command.
        /// </summary>
        public void Shutdown()
        {
            TerminateEngine();
        }

        // debug stuff
        public void RunAutomation(string[] commands, bool loop = false)
        {
            // Counts restarts. With loop on, the script runs once and then once after each of 100
            // restarts, which makes 101 passes in all.
            int counter = 0;
            while (true)
            {
                foreach (var command in commands)
                {
                    // A line holding only a dot ends the current pass early; with loop on, the
                    // next pass still follows.
                    if (command == ".") break;
                    // Trimmed lines that start with # are skipped as comments, and blank lines are
                    // skipped next.
                    if (command.Trim().StartsWith("#")) continue;

                    if (command.Trim() == "") continue;
                    // Alternatives separated by | are trimmed with empty pieces dropped, and one
                    // is picked through the game state's random source. For example, 'n | s |
                    // look' runs one of its three commands.
                    if (command.Contains("|"))
                    {
                        // ReSharper disable once PossibleNullReferenceException
                        string[] alternatives = command.Split(new[]{'|'}, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToArray();
                        int      idx     = Context.GameState.Random.Next(0, alternatives.Length);
                        ProcessInput(alternatives[idx]);
                    } 
                    else ProcessInput(command);
                }

                if (!loop || counter >= 100) break;
                // Each further pass starts from a rebuilt world, with no prompt and no autosave
                // restore.
                ResetGame();
                StartNewGame(false, false);
                counter++;
            }
        }

        /// <summary>
        /// The line is not trimmed or validated here; the engine's parser receives it unchanged.
        /// </summary>
        public void ProcessInput(string input)
        {
            Parser.ProcessInput(input);
        }

        #region "Screen related stuff"
        /// <summary>
        /// Every line goes to the screen and, when a debug service exists, is mirrored to it. The
        /// default empty string prints a blank line.
        /// </summary>
        public void Say(string str = "")
        {
            Screen.WriteLine(str);
            debug?.OnWriteLine(str);
        }

        /// <summary>
        /// achievedCount stays -1 when the game has no achievements, so the screen receives -1
        /// rather than 0. Otherwise it counts the achieved entries, so 3 achieved out of 10 gives
        /// 3.
        /// </summary>
        public void SetTitle(string roomName)
        {
            int achievedCount = -1;
            if (Context.Game.Info.HasAchievements)
            {
                achievedCount = Context.GameState.Achievements.Count(a => a.IsAchieved);
            }
            Screen.SetTitle(Context.Game.Info.Title, roomName, Context.GameState.CurrentScore, Context.GameState.MaxScore, achievedCount);
        }

        /// <summary>
        /// Uses the short description of the player's current location as the room name.
        /// </summary>
        public void UpdateTitle()
        {
            SetTitle(Context.GameState.Player.Location.ShortDescription);
        }
        #endregion

        #region "dialog processing"
        /// <summary>
        /// Creating the runner restarts the dialog from its beginning, and the parser is switched
        /// to dialog mode before the first step runs.
        /// </summary>
        public void StartDialog(ActorDialog dialog)
        {
            CurrentDialog = new EngineDialogRunner(dialog);
            Parser.SetDialogMode();
            RunDialog();
        }

        // This method is called once initially - to do the first step. Afterward it is called
        // every time the dialog was processed - in which case we need to check the State and call it just once
        // again to see if the player has exited the dialog or not.
        internal void RunDialog()
        {
            CurrentDialog.RunOnce();
            if (CurrentDialog.HasDialog)
            {
                // Options are copied into DialogOption values keyed by their 1-based number, in
                // the order RunOnce collected them.
                var options = CurrentDialog.CurrentOptions.Select(opt => new DialogOption(opt.Key, opt.Value)).ToList();
                Screen.ShowDialogOptions(options);
            } 

            // HasDialog is false once the dialog has exited, so only one of these two branches
            // acts per call. On exit the parser returns to normal mode, AfterPlayerAction runs and
            // the option list is hidden.
            if (CurrentDialog.HasExited)
            {
                Parser.SetNormalMode();
                Parser.AfterPlayerAction();
                Screen.HideDialogOptions();
            }
        }
        #endregion

        #region "Achievement saving and restoring to allow Steam access"

        /// <summary>
        /// Writes only the achievement part of the game state to the achievements file, independent
        /// of the save files.
        /// </summary>
        internal void SaveAchievementProgress()
        {
            GameStateData saveModel = Context.GameState.SaveOnlyAchievements();
            string data = JsonConvert.SerializeObject(saveModel);
            SaveStringToFile(AchievementsFile, data);
        }

        /// <summary>
        /// A missing file is not an error; the achievements simply keep the state SetupAchievements
        /// gave them.
        /// </summary>
        internal void RestoreAchievementProgress()
        {
            if (Storage.Exists(AchievementsFile))
            {
                string saveData = LoadStringFromFile(AchievementsFile);
                GameStateData saveModel = JsonConvert.DeserializeObject<GameStateData>(saveData);
                Context.GameState.RestoreOnlyAchievements(saveModel);
            }
        }

        /// <summary>
        /// Deletes the file only; achievements in the current game state are left as they are.
        /// </summary>
        internal void ResetAchievements()
        {
            if (Storage.Exists(AchievementsFile)) Storage.RemoveFile(AchievementsFile);
        }

        #endregion


    }

    /// <summary>
    /// Walks one actor dialog's instructions. Along the way it applies flag changes, triggers and
    /// actor lines, and it collects the player lines to offer as numbered options. ProcessSelection
    /// then moves the dialog to the chosen option's target.
    /// </summary>
    internal sealed class EngineDialogRunner
    {
        private readonly ActorDialog                                  dialog;
        /// <summary>
        /// Maps 1-based option numbers to their PlayerSay instructions; the map is rebuilt on every
        /// RunOnce.
        /// </summary>
        private readonly Dictionary<int, DialogInstruction> dialogOptions = new();

        public EngineDialogRunner(ActorDialog dialog)
        {
            this.dialog = dialog;
            // Restarting here means each new runner begins the dialog afresh rather than where an
            // earlier talk stopped.
            this.dialog.Restart();
        }

        /// <summary>
        /// False once the dialog has exited, even if options were collected, so RunDialog never
        /// shows options for a finished dialog.
        /// </summary>
        public bool HasDialog => !HasExited && dialogOptions.Count > 0;
        public bool HasExited { get; set; }

        /// <summary>
        /// Builds a new dictionary from option number to text on every access.
        /// </summary>
        public IReadOnlyDictionary<int, string> CurrentOptions => dialogOptions.ToDictionary(k => k.Key, v => v.Value.Lines);

        /// <summary>
        /// Loops until NextInstruction reports that no instruction follows. A failing If or IfNot
        /// moves to the next section, and Goto jumps; both skip NextInstruction, so the instruction
        /// moved to is read first. For example, three player lines where the second one's flag
        /// condition fails become options 1 and 2.
        /// </summary>
        internal void RunOnce()
        {
            GameContext gameContext = GameContext.Instance;

            dialogOptions.Clear();
            int currentOptionNo = 1;
            while (true)
            {
                var instr = dialog.CurrentInstruction;

                switch (instr.Type)
                {
                    case DialogInstructionType.If:
                        // When the flag is unset, NextSection moves on, and continue bypasses
                        // NextInstruction, so the instruction it lands on is read rather than
                        // stepped over.
                        if (!gameContext.GameState.HasGameFlag(instr.Flag))
                        {
                            dialog.NextSection();
                            continue;
                        }
                        break;
                    case DialogInstructionType.IfNot:
                        if (gameContext.GameState.HasGameFlag(instr.Flag))
                        {
                            dialog.NextSection();
                            continue;
                        }
                        break;
                    case DialogInstructionType.Set:
                        gameContext.GameState.SetGameFlag(instr.Flag);
                        break;
                    case DialogInstructionType.Unset:
                        gameContext.GameState.UnsetGameFlag(instr.Flag);
                        break;
                    case DialogInstructionType.Trigger:
                        dialog.Actor.TriggerEvent(instr.EventName);
                        break;
                    case DialogInstructionType.PlayerSay:
                        // A conditional player line is offered only when its condition holds.
                        // IfFalse hides it when the flag is set, and IfTrue hides it when the flag
                        // is unset. Once hides it when a flag named after the instruction itself
                        // exists, and ProcessSelection sets that flag after the first pick.
                        bool showOption = true;
                        if (instr.Conditional == DialogInstructionConditional.IfFalse)
                        {
                            if (gameContext.GameState.HasGameFlag(instr.Flag)) showOption = false;
                        }
                        if (instr.Conditional == DialogInstructionConditional.IfTrue)
                        {
                            if (!gameContext.GameState.HasGameFlag(instr.Flag)) showOption = false;
                        }
                        if (instr.Conditional == DialogInstructionConditional.Once)
                        {
                            if (gameContext.GameState.HasGameFlag(instr.SelfName)) showOption = false;
                        }
                        if (showOption)
                        {
                            dialogOptions.Add(currentOptionNo++, instr);
                        }
                        break;
                    case DialogInstructionType.ActorSays:
                        dialog.Actor.SayAsActor(instr.Lines);
                        break;
                    // Jumps and re-reads without NextInstruction, so the target instruction is not
                    // skipped.
                    case DialogInstructionType.Goto:
                        dialog.Goto(instr.Goto);
                        continue;
                    case DialogInstructionType.ExitDialog:
                        // Scanning continues after this, so later instructions are still processed
                        // until NextInstruction returns false.
                        HasExited = true;
                        break;
                }

                if (!dialog.NextInstruction()) break;
            }
        }

        /// <summary>
        /// Returns false, with nothing printed, for a number not on offer. Otherwise it echoes the
        /// chosen line, marks Once options as used so RunOnce hides them next time, and moves the
        /// dialog to the option's target. An option without a Goto target throws
        /// InvalidOperationException after its line has been printed.
        /// </summary>
        public bool ProcessSelection(int selection)
        {
            if (!dialogOptions.ContainsKey(selection)) return false;
            var selectedOption = dialogOptions[selection];
            GameContext.Instance.Engine.Say("{yellow}You say:{} "+selectedOption.Lines);
            GameContext.Instance.Engine.Say();
            if (selectedOption.Conditional == DialogInstructionConditional.Once)
            {
                GameContext.Instance.GameState.SetGameFlag(selectedOption.SelfName); 
            }
            if (string.IsNullOrEmpty(selectedOption.Goto)) throw new InvalidOperationException();
            dialog.Goto(selectedOption.Goto);

            return true;
        }
    }

    /// <summary>
    /// In this code AutoSave only decides whether the autosave file is deleted on quit and at the
    /// end; MakeAutoSave writes regardless of it.
    /// </summary>
    public sealed class EngineSettings
    {
        public bool AutoSave { get; set; }
    }
}
