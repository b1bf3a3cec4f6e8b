/*
 * Plays the built-in system commands (help, save, restore, restart, about, score, set, again,
 * achievements) by typing them into a Session and checking the text each Play call returns, which
 * holds only that call's output. Save tests build a second Session on the first one's storage to
 * prove what a save holds. Colour markup such as {yellow}...{} is matched literally, because
 * TestScreen keeps the strings exactly as written. The achievement tests use a game whose
 * information forwards to the real GameInfo but adds one achievement.
 */
using StorytellerEngine;
using StorytellerEngine.GameLibrary;
using Xunit;

namespace BradfordMansion.Tests;

public class SystemCommandsTests
{
    [Fact]
    public void HelpShowsTheMainTextATopicOrNamesTheTopics()
    {
        var session = new Session();

        Assert.Contains("classic text adventure", session.Play("help"));
        Assert.Contains("# Saving and loading the game", session.Play("help saveload"));
        var unknown = session.Play("help nonsense");
        Assert.Contains("There is no help about {yellow}nonsense{}", unknown);
        Assert.Contains("saveload", unknown);
        // The topic list names the help topics but must leave out the "__main" key.
        Assert.DoesNotContain("__main", unknown);
    }

    [Fact]
    public async Task SaveAsksBeforeOverwritingAndRefusesBadNames()
    {
        var session = new Session();

        Assert.Contains("Please name the save", session.Play("save"));
        Assert.Contains("cannot be the name of a save", session.Play("save a1!"));
        Assert.Contains("{green}Done.{}", session.Play("save x"));
        // The long invalid name runs on a separate task bounded by WaitAsync with a 10 second
        // timeout, which throws and fails the test if the name check does not finish in time.
        Assert.Contains("cannot be the name of a save", await Task.Run(() => session.Play("save " + new string('a', 40) + "!")).WaitAsync(TimeSpan.FromSeconds(10)));
        Assert.Contains("{green}Done.{}", session.Play("save a1"));

        session.Play("pull rope");
        // Pulling the rope scores 1 point, so saving a1 again finds the earlier save and asks
        // before replacing it.
        Assert.Contains("already exists, overwrite", session.Play("save a1"));
        Assert.Contains("As you wish.", session.Play("no"));
        session.Play("save a1", "yes");
        // After "yes" overwrites a1, a fresh session on the same storage restores it; a score of 1
        // shows it holds the save made after the rope was pulled.
        var restored = new Session(storage: session.Storage);
        restored.Play("restore a1");
        Assert.Equal(1, restored.State.CurrentScore);
    }

    [Fact]
    public void RestoreWithoutANameListsTheSaves()
    {
        var session = new Session();
        Assert.Contains("There are no saved games yet.", session.Play("restore"));

        session.Play("save a1", "save b2");
        // With no name given, restore lists the saves joined by ", " inside one green span.
        Assert.Contains("{green}a1, b2{}", session.Play("restore"));
        // "load" works the same way as "restore".
        Assert.Contains("Did not find save game with the name: c3", session.Play("load c3"));
    }

    [Fact]
    public void RestartAfterYesStartsOver()
    {
        var session = new Session();
        // Answering "no" to restart keeps the game as it is, so the point from the rope stays.
        session.Play("pull rope", "restart", "no");
        Assert.Equal(1, session.State.CurrentScore);

        var answer = session.Play("restart", "yes");

        Assert.Contains("# Introduction", answer);
        Assert.Equal(0, session.State.CurrentScore);
        Assert.Equal("FrontOfMansion", session.State.Player.Location.InternalId);
    }

    [Fact]
    public void AboutAndScore()
    {
        var session = new Session();

        var about = session.Play("about");
        Assert.Contains("{white}Bradford Mansion{}", about);
        Assert.Contains("1.2.2", about);
        Assert.Contains("Alex Marlow", about);
        Assert.Contains("Beth Carver", about);

        Assert.Contains("{yellow}0{} out of {yellow}74{}", session.Play("score"));
        session.Play("pull rope");
        // One command counts as one turn, and pulling the rope is worth 1 of the 74 points.
        Assert.Contains("{yellow}1{} out of {yellow}74{} points in 1 turns", session.Play("score"));
    }

    [Fact]
    public void SettingsChangeHowRoomsAndExitsAreDescribed()
    {
        var session = new Session();

        session.Play("set alwaysexits");
        Assert.Contains("You see several exits, {yellow}in{}, {yellow}north{} and {yellow}south{}", session.Play("look"));
        // Here "s" enters a room already visited after "look"; in alwaysshort mode its long text
        // must not appear, while in alwayslong mode, after going back "n", it must.
        session.Play("set neverexits", "pull rope", "look", "set alwaysshort");
        Assert.DoesNotContain("done in a simple style", session.Play("s"));
        session.Play("set alwayslong", "n");
        Assert.Contains("done in a simple style", session.Play("s"));

        Assert.Contains("You can set: {yellow}alwayslong{}", session.Play("set nonsense"));
        // verbose, short and brief each set a RoomDescriptionMode: AlwaysLong, AlwaysShort and
        // FirstLong.
        session.Play("verbose");
        Assert.Equal(RoomDescriptionMode.AlwaysLong, session.State.RoomDescriptionMode);
        session.Play("short");
        Assert.Equal(RoomDescriptionMode.AlwaysShort, session.State.RoomDescriptionMode);
        session.Play("brief");
        Assert.Equal(RoomDescriptionMode.FirstLong, session.State.RoomDescriptionMode);
    }

    [Fact]
    public void AgainRepeatsTheLastCommand()
    {
        var session = new Session();
        // "g" with nothing played yet has no last command to repeat.
        Assert.Contains("There is nothing to do again.", session.Play("g"));

        session.Play("pull rope");
        Assert.Contains("DING DONG!", session.Play("g"));
        Assert.Contains("DING DONG!", session.Play("again"));
    }

    [Fact]
    public void AGameWithoutAchievementsSaysSo()
    {
        Assert.Contains("This game has no achievements.", new Session().Play("achievements"));
    }

    [Fact]
    public void AchievementsAreListedAndReset()
    {
        var session = new Session(new GameWithAnAchievement());
        session.State.Achieve("Bell");
        // Achieving writes achievements.dat to the session's storage straight away, before any
        // command is typed.
        Assert.True(session.Storage.Exists("achievements.dat"));

        Assert.Contains("You have {yellow}1{} out of {yellow}1{} achievements", session.Play("ach"));
        // The title is declared as "ring the bell" but is listed with a capital first letter.
        Assert.Contains("{white}Ring the bell{}", session.Screen.Text);

        session.Play("reset achievements");
        // Resetting deletes the file, and the count drops back to 0 out of 1.
        Assert.False(session.Storage.Exists("achievements.dat"));
        Assert.Contains("You have {yellow}0{} out of {yellow}1{} achievements", session.Play("achievements"));
    }

    private class GameWithAnAchievement : Game.Game
    {
        public override IGameInformation Info { get; } = new InfoWithAnAchievement();
    }

    private class InfoWithAnAchievement : IGameInformation
    {
        /// <summary>
        /// Every member forwards to the real game information except HasAchievements and
        /// Achievements, so score, texts and help stay the same as in the real game.
        /// </summary>
        private readonly Game.GameInfo game = new();

        public int MaxScore => game.MaxScore;
        public string StartroomName => game.StartroomName;
        public string Title => game.Title;
        public string Version => game.Version;
        public string SaveGameVersion => game.SaveGameVersion;
        public string Credits => game.Credits;
        public string Copyright => game.Copyright;
        public string GetIntroText() => game.GetIntroText();
        public string GetEpilogueText() => game.GetEpilogueText();
        public bool HasAchievements => true;
        public IEnumerable<Achievement> Achievements { get; } = new[] { new Achievement { InternalId = "Bell", Title = "ring the bell", ShowWhenUnachieved = true } };
        public IDictionary<string, string> HelpTopics => game.HelpTopics;
    }
}
