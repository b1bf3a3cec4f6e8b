/*
 * Tests the dialog script format and how the engine plays it. Scripts are loaded from text through
 * ActorDialog.Load: either the inline Chat conversation or small broken scripts. A loaded script
 * is either walked instruction by instruction or attached to an actor and played through a
 * Session, whose screen collects the spoken lines and the numbered options. Flags set with
 * SetGameFlag before a conversation choose its sections and options. Flags and spent once-options
 * carry over when the same dialog is started again. The last two tests run the game's own
 * conversations, including the gardener's handover of the shed key.
 */
using System.Text;
using BradfordMansion.Game.Items.Garden;
using StorytellerEngine.Dialog;
using StorytellerEngine.GameEntities;
using Xunit;

namespace BradfordMansion.Tests;

public class DialogTests
{
    /// <summary>
    /// The tests show that a failed if or ifnot skips the rest of its section and continues at the
    /// next label. So the first visit says the greeting and sets Met, and a later start falls
    /// through to again. Without Rich, the looks section gives way to poor. Menu options marked
    /// once disappear after use, the if and ifnot options appear by flag, and bye leads to exit.
    /// </summary>
    private const string Chat = @"
# a test conversation
:start
ifnot Met
say Nice to meet you.
set Met
goto looks

:again
say Hello again.
goto looks

:looks
if Rich
say You look rich.
goto menu

:poor
say You look poor.
goto menu

:menu
option once reply Nice weather.
option once reply How is the family?
option if Rich reply Lend me some money.
option ifnot Rich reply Any work for me?
option bye Goodbye.

:reply
say Indeed.
goto menu

:bye
say Farewell.
exit";

    [Fact]
    public void Load_ReadsOneInstructionALine()
    {
        // Holds one instruction of each kind. The comment and the blank line produce nothing and
        // labels only mark places. The walk stops at the first exit, so the exit under :end is not
        // in the expected list.
        var dialog = Load(@"# comment
:start

say Hello there.
if Rich
ifnot Poor
set Met
unset Angry
trigger Wave
option once start Again?
option if Rich start Some money?
option ifnot Poor start Work?
option start Bye.
goto start
exit
:end
exit");

        var read = new List<string>();
        // The loop reads CurrentInstruction before the first NextInstruction call, so the
        // instruction Restart lands on is included.
        dialog.Restart();
        do
        {
            var i = dialog.CurrentInstruction;
            // Joins the non-null fields in a fixed order, so an option reads type, condition,
            // flag, target, text, e.g. "PlayerSay IfTrue Rich start Some money?". Every expected
            // line shows a condition, Always when none is written.
            read.Add(string.Join(" ", new object[] { i.Type, i.Conditional, i.Flag, i.EventName, i.Goto, i.Lines }.Where(p => p != null)));
        }
        while (dialog.NextInstruction());

        Assert.Equal(new[]
        {
            "ActorSays Always Hello there.",
            "If Always Rich",
            "IfNot Always Poor",
            "Set Always Met",
            "Unset Always Angry",
            "Trigger Always Wave",
            "PlayerSay Once start Again?",
            "PlayerSay IfTrue Rich start Some money?",
            "PlayerSay IfFalse Poor start Work?",
            "PlayerSay Always start Bye.",
            "Goto Always start",
            "ExitDialog Always",
        }, read);
    }

    [Theory]
    [InlineData("# no label yet\nsay Hi.\n:start\nexit", 2)]
    [InlineData(":start\nsay Hi.\nshout Hi!\nexit", 3)]
    [InlineData(":start\nsay\nexit", 2)]
    [InlineData(":start\nsay Hi.\noption once\nexit", 3)]
    [InlineData(":start\n:next\nexit", 2)]
    [InlineData(":start\nsay Hi.\ngoto nowhere\n:end\nexit", 3)]
    [InlineData(":start\nsay Hi.\n:end\n", 3)]
    [InlineData(":start\nsay Hi.\n:start\nexit", 3)]
    [InlineData(":start\nsay Hi.\ngoto end\n:end\nif Rich\nexit", 6)]
    public void Load_ABrokenDialog_TheErrorNamesTheLine(string text, int line)
    {
        // Assert.Throws requires exactly FormatException, not a subclass of it.
        var error = Assert.Throws<FormatException>(() => Load(text));

        Assert.StartsWith($"Dialog line {line}:", error.Message);
    }

    [Theory]
    [InlineData(false, "You look poor.", "1 Nice weather.|2 How is the family?|3 Any work for me?|4 Goodbye.")]
    [InlineData(true, "You look rich.", "1 Nice weather.|2 How is the family?|3 Lend me some money.|4 Goodbye.")]
    public void StartDialog_FlagsChooseTheSectionsAndTheOptions(bool rich, string said, string options)
    {
        // A fresh session has Met unset, so both cases start with the greeting; only Rich differs.
        var session = Talk(rich ? "Rich" : null);

        Assert.Contains("Nice to meet you.", session.Screen.Text);
        Assert.Contains(said, session.Screen.Text);
        Assert.DoesNotContain(rich ? "You look poor." : "You look rich.", session.Screen.Text);
        // Option numbers have no gaps: the hidden conditional option takes no number, so Goodbye
        // is 4 in both cases.
        Assert.Equal(options, Options(session));
    }

    [Fact]
    public void ChoosingAnOption_SaysIt_AndTheOnceOptionAndSetFlagsLastIntoTheNextConversation()
    {
        var session = Talk();

        // Option 1 is a once-option leading to reply, which says its line and returns to the menu
        // without that option, so the rest are renumbered from 1.
        var answer = session.Play("1");

        Assert.Contains("You say:{} Nice weather.", answer);
        Assert.Contains("Indeed.", answer);
        Assert.Equal("1 How is the family?|2 Any work for me?|3 Goodbye.", Options(session));

        // After the renumbering, 3 is Goodbye, which leads to bye and its exit.
        session.Play("3");
        // Clears earlier output so the checks below see only the second conversation.
        session.Screen.Lines.Clear();
        // Restarts the same ActorDialog instance: Met, set in the first conversation, makes ifnot
        // Met skip to again, and the spent once-option stays gone.
        session.Engine.StartDialog(session.State.Find<Actor>("Butler")!.Dialog);

        Assert.Contains("Hello again.", session.Screen.Text);
        Assert.DoesNotContain("Nice to meet you.", session.Screen.Text);
        Assert.Equal("1 How is the family?|2 Any work for me?|3 Goodbye.", Options(session));
    }

    [Fact]
    public void OtherInput_IsRefused_UntilExitEndsTheConversation()
    {
        var session = Talk();

        // 5 is past the four options and look is not a number; both get the same refusal and the
        // menu is left unchanged.
        Assert.Equal("Please select a number from the selection presented.", session.Play("5"));
        Assert.Equal("Please select a number from the selection presented.", session.Play("look"));
        Assert.Equal("1 Nice weather.|2 How is the family?|3 Any work for me?|4 Goodbye.", Options(session));

        // Goodbye reaches exit; after that the options are cleared and look is handled as an
        // ordinary command again.
        Assert.Contains("Farewell.", session.Play("4"));
        Assert.Empty(session.Screen.Options);
        Assert.StartsWith("#In front of mansion", session.Play("look"));
    }

    [Fact]
    public void Gardener_KeepsTheShedKey_UntilHeHasTheSeedsAndPotatoes_ThenHandsItOverOnce()
    {
        const string askForKey = "Could I borrow the key to your shed?";
        var session = new Session();
        // Moves the player next to the gardener directly instead of walking there.
        session.State.PutPlayerInLocation("VegetableGarden");

        session.Play("talk to gardener");
        // Number looks the option up by its text, so the test does not depend on the option's
        // position in the menu.
        Assert.Contains("Bring me carrot seeds", session.Play(Number(session, askForKey)));
        Assert.False(session.State.DoesPlayerHave<ShedDoorKey>());
        session.Play(Number(session, "Goodbye."));

        // Sets GardenerSatisfied directly rather than delivering the seeds and potatoes; with it
        // set, the same question gets the key.
        session.State.SetGameFlag("GardenerSatisfied");
        session.Play("talk to gardener");
        var score = session.State.CurrentScore;
        Assert.Contains("The gardener gives you the small copper key.", session.Play(Number(session, askForKey)));
        Assert.True(session.State.DoesPlayerHave<ShedDoorKey>());
        // The handover is worth two points.
        Assert.Equal(score + 2, session.State.CurrentScore);
        // The question is gone right after the handover and stays gone in the next conversation,
        // so the key is given only once.
        Assert.DoesNotContain(session.Screen.Options, o => o.Text == askForKey);

        // Play takes several commands in turn: leave, then talk again.
        session.Play(Number(session, "Goodbye."), "talk to gardener");
        Assert.DoesNotContain(session.Screen.Options, o => o.Text == askForKey);
    }

    [Theory]
    [InlineData("Butler")]
    [InlineData("Maid")]
    [InlineData("Gardener")]
    [InlineData("Dog")]
    [InlineData("LordBradford")]
    public void EachConversationOfTheGameOpensAndIsLeftByItsLastOption(string actor)
    {
        var session = new Session();
        session.Engine.StartDialog(session.State.Find<Actor>(actor)!.Dialog);
        // Every game conversation must open with between 2 and 9 options.
        Assert.InRange(session.Screen.Options.Count, 2, 9);

        // Options are numbered 1 to count, so the count is the number of the last option, which
        // must end the conversation.
        session.Play(session.Screen.Options.Count.ToString());

        Assert.Empty(session.Screen.Options);
        // A look answered with the room heading shows the parser is back in charge and the player
        // is still at the start.
        Assert.StartsWith("#In front of mansion", session.Play("look"));
    }

    /// <summary>
    /// Wraps the script text in a UTF-8 stream, which is what ActorDialog.Load reads.
    /// </summary>
    private static ActorDialog Load(string text) => ActorDialog.Load(new MemoryStream(Encoding.UTF8.GetBytes(text)));

    /// <summary>
    /// Starts the test conversation with the butler, with the game flag set if one is given.
    /// </summary>
    private static Session Talk(string flag = null)
    {
        var session = new Session();
        if (flag != null) session.State.SetGameFlag(flag);
        var butler = session.State.Find<Actor>("Butler")!;
        // Replaces the butler's game dialog with Chat for this session.
        butler.Dialog = Load(Chat);
        // Drops the introduction and room text the new session printed, so Screen.Text holds only
        // the conversation.
        session.Screen.Lines.Clear();
        session.Engine.StartDialog(butler.Dialog);
        return session;
    }

    /// <summary>
    /// Renders the menu as "number text" pairs joined by "|", e.g. "1 Nice weather.|2 How is the
    /// family?".
    /// </summary>
    private static string Options(Session session) => string.Join("|", session.Screen.Options.Select(o => $"{o.Number} {o.Text}"));

    /// <summary>
    /// Single fails the test if the option text is missing from the menu or appears twice.
    /// </summary>
    private static string Number(Session session, string option) => session.Screen.Options.Single(o => o.Text == option).Number.ToString();
}
