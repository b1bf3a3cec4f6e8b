/*
 * Turns a line of player input into a ParsedCommand, or a bare object phrase into a
 * ParsedObjectReference. Initialize must run first: it fills the game dictionary in the context
 * with determiners, prepositions, postpositions, verbs and aliases, keeps the returned ids in
 * Verbs, Prepositions, Postpositions and HelperWords, and builds token sequences per verb in the
 * grammar field. Parse splits the input into tokens and looks up every meaning of each token, and
 * it requires the first token to be a verb. Bare verbs and two-word help requests are answered
 * directly; other input goes through FindMatchingRule and ApplyRule, and ParseMatchedWords then
 * sorts the matched words into command slots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using StorytellerEngine.Parser.Dictionary;

namespace StorytellerEngine.Parser
{
    public class EnglishCommandParser : ICommandParser
    {
        /// <summary>
        /// Holds every rule that Initialize adds to this instance. Parse reads it through
        /// FindMatchingRule, ApplyRule and HasEmptyRule, so a parser whose Initialize has not run
        /// has no rules to match against.
        /// </summary>
        private readonly EnglishGrammarRules grammar = new EnglishGrammarRules();
        public EnglishCommandParser() {}

        /// <summary>
        /// Order of registration matters. Later rules read the ids stored in the holder classes, so
        /// a word must be registered before any rule lists it: the direction verbs come before Go's
        /// rule, and Left and Right come before Turn's last rule. Several spellings ("in", "on",
        /// "off", "up", "down") are registered under more than one word type, which is why each
        /// token is looked up as an array of meanings.
        /// </summary>
        public void Initialize(GameContext context)
        {
            // These four use AddDeterminer's default second argument, unlike "all" and
            // "everything" below; ConvertInputToWords drops any determiner whose IsDiscardable
            // flag is set before the grammar sees the input.
            context.Dictionary.AddDeterminer("a");
            context.Dictionary.AddDeterminer("an");
            context.Dictionary.AddDeterminer("the");
            context.Dictionary.AddDeterminer("this");

            // These pass false and keep their ids because Take has a rule whose only slot is a
            // Determiner limited to these two words. For that rule to match, they must reach the
            // grammar, and ParseMatchedWords copies a surviving determiner's id into Determiner.
            HelperWords.All = context.Dictionary.AddDeterminer("all", false);
            HelperWords.Everything = context.Dictionary.AddDeterminer("everything", false);

            // Keeping the returned ids lets a rule limit a slot to particular words, e.g. Look
            // accepts only At, Behind or Under before its object, so "look on table" has no
            // matching Look rule.
            Prepositions.At = context.Dictionary.AddPreposition("at");
            Prepositions.Over = context.Dictionary.AddPreposition("over");
            Prepositions.Under = context.Dictionary.AddPreposition("under");
            Prepositions.Behind = context.Dictionary.AddPreposition("behind");
            Prepositions.To = context.Dictionary.AddPreposition("to");
            Prepositions.In = context.Dictionary.AddPreposition("in");
            Prepositions.Into = context.Dictionary.AddPreposition("into");
            Prepositions.On = context.Dictionary.AddPreposition("on");
            Prepositions.Off = context.Dictionary.AddPreposition("off");
            Prepositions.Onto = context.Dictionary.AddPreposition("onto");
            Prepositions.With = context.Dictionary.AddPreposition("with");
            Prepositions.From = context.Dictionary.AddPreposition("from");

            // Postpositions are particles after the verb, such as "up" in "pick up lamp". "on",
            // "off" and "in" are also prepositions, so such a token arrives with several meanings,
            // and the token types in a rule decide which kind it must be.
            Postpositions.Down = context.Dictionary.RegisterVerbPostfix("down");
            Postpositions.Up = context.Dictionary.RegisterVerbPostfix("up");
            Postpositions.On = context.Dictionary.RegisterVerbPostfix("on");
            Postpositions.Off = context.Dictionary.RegisterVerbPostfix("off");
            Postpositions.Out = context.Dictionary.RegisterVerbPostfix("out");
            Postpositions.In = context.Dictionary.RegisterVerbPostfix("in");


            // register systemic verbs
            Verbs.Quit = context.Dictionary.RegisterVerb("quit");
            // An alias is registered against an existing verb id instead of creating a new verb.
            context.Dictionary.RegisterVerbAlias("exit", Verbs.Quit);

            Verbs.Help = context.Dictionary.RegisterVerb("help");
            // The token-less rule lets a bare "help" pass ReturnSingleVerbSentence's HasEmptyRule
            // check; the second rule takes one HelpTopic word.
            AddGrammarRule(Verbs.Help);
            AddGrammarRule(Verbs.Help, EnglishGrammarTokenType.HelpTopic);
            // Null or empty keys are skipped so that no blank word is added to the dictionary.
            // Parse does not need the topic to be registered: with exactly two tokens and verb
            // Help it returns the second token's base form as it stands.
            foreach (var topic in context.Game.Info.HelpTopics.Keys)
            {
                if (string.IsNullOrEmpty(topic))
                {
                    continue;
                }

                context.Dictionary.AddHelpTopic(topic);
            }

            Verbs.Load = context.Dictionary.RegisterVerb("load");
            context.Dictionary.RegisterVerbAlias("restore", Verbs.Load);
            AddGrammarRule(Verbs.Load);
            // AnyWord lets "load" take a free word such as a save name. A token that is not in the
            // dictionary becomes an Unknown word, and ParseMatchedWords puts its text in Arg.
            AddGrammarRule(Verbs.Load, EnglishGrammarTokenType.AnyWord);

            Verbs.Save = context.Dictionary.RegisterVerb("save");
            AddGrammarRule(Verbs.Save);
            AddGrammarRule(Verbs.Save, EnglishGrammarTokenType.AnyWord);

            Verbs.Restart = context.Dictionary.RegisterVerb("restart");

            Verbs.About = context.Dictionary.RegisterVerb("about");

            Verbs.Score = context.Dictionary.RegisterVerb("score");

            Verbs.Achievements = context.Dictionary.RegisterVerb("achievements");
            context.Dictionary.RegisterVerbAlias("ach", Verbs.Achievements);

            Verbs.Set = context.Dictionary.RegisterVerb("set");
            AddGrammarRule(Verbs.Set);
            AddGrammarRule(Verbs.Set, EnglishGrammarTokenType.AnyWord);

            Verbs.Reset = context.Dictionary.RegisterVerb("reset");
            AddGrammarRule(Verbs.Reset);
            AddGrammarRule(Verbs.Reset, EnglishGrammarTokenType.AnyWord);


            Verbs.Superbrief = context.Dictionary.RegisterVerb("superbrief");
            context.Dictionary.RegisterVerbAlias("short", Verbs.Superbrief);

            Verbs.Verbose = context.Dictionary.RegisterVerb("verbose");
            context.Dictionary.RegisterVerbAlias("long", Verbs.Verbose);

            Verbs.Brief = context.Dictionary.RegisterVerb("brief");
            context.Dictionary.RegisterVerbAlias("normal", Verbs.Brief);


            // continue verb:
            Verbs.Again = context.Dictionary.RegisterVerb("again");
            context.Dictionary.RegisterVerbAlias("g", Verbs.Again);

            // wait verb:
            Verbs.Wait = context.Dictionary.RegisterVerb("wait");
            context.Dictionary.RegisterVerbAlias("z", Verbs.Wait);


            // register movement verbs
            Verbs.North = context.Dictionary.RegisterVerb("north");
            // Each direction gets a short alias and a token-less rule, so a lone "n" parses
            // through ReturnSingleVerbSentence as a command whose Verb is North's id.
            context.Dictionary.RegisterVerbAlias("n", Verbs.North);
            AddGrammarRule(Verbs.North);

            Verbs.Northeast = context.Dictionary.RegisterVerb("northeast");
            context.Dictionary.RegisterVerbAlias("ne", Verbs.Northeast);
            AddGrammarRule(Verbs.Northeast);

            Verbs.East = context.Dictionary.RegisterVerb("east");
            context.Dictionary.RegisterVerbAlias("e", Verbs.East);
            AddGrammarRule(Verbs.East);

            Verbs.Southeast = context.Dictionary.RegisterVerb("southeast");
            context.Dictionary.RegisterVerbAlias("se", Verbs.Southeast);
            AddGrammarRule(Verbs.Southeast);

            Verbs.South = context.Dictionary.RegisterVerb("south");
            context.Dictionary.RegisterVerbAlias("s", Verbs.South);
            AddGrammarRule(Verbs.South);

            Verbs.Southwest = context.Dictionary.RegisterVerb("southwest");
            context.Dictionary.RegisterVerbAlias("sw", Verbs.Southwest);
            AddGrammarRule(Verbs.Southwest);

            Verbs.West = context.Dictionary.RegisterVerb("west");
            context.Dictionary.RegisterVerbAlias("w", Verbs.West);
            AddGrammarRule(Verbs.West);

            Verbs.Northwest = context.Dictionary.RegisterVerb("northwest");
            context.Dictionary.RegisterVerbAlias("nw", Verbs.Northwest);
            AddGrammarRule(Verbs.Northwest);

            Verbs.Up = context.Dictionary.RegisterVerb("up");
            context.Dictionary.RegisterVerbAlias("u", Verbs.Up);
            AddGrammarRule(Verbs.Up);

            Verbs.Down = context.Dictionary.RegisterVerb("down");
            context.Dictionary.RegisterVerbAlias("d", Verbs.Down);
            AddGrammarRule(Verbs.Down);

            // "in" is also a preposition and a postposition, so its token holds several meanings;
            // Parse's Single call picks out the one Verb meaning when "in" comes first.
            Verbs.In = context.Dictionary.RegisterVerb("in");
            AddGrammarRule(Verbs.In);

            Verbs.Out = context.Dictionary.RegisterVerb("out");
            AddGrammarRule(Verbs.Out);

            Verbs.Exits = context.Dictionary.RegisterVerb("exits");
            AddCustomGrammarRule(Verbs.Exits);

            Verbs.Go = context.Dictionary.RegisterVerb("go");
            context.Dictionary.RegisterVerbAlias("move", Verbs.Go);
            context.Dictionary.RegisterVerbAlias("walk", Verbs.Go);
            context.Dictionary.RegisterVerbAlias("run", Verbs.Go);
            AddGrammarRule(Verbs.Go);
            // Go's second slot is a Verb token limited to the twelve direction ids, so "go north"
            // and "walk up" match here, while "go lamp" does not.
            AddCustomGrammarRule(Verbs.Go).AddToken(EnglishGrammarTokenType.Verb, Verbs.North, Verbs.Northeast, Verbs.East, Verbs.Southeast, Verbs.South, Verbs.Southwest, Verbs.West, Verbs.Northwest, Verbs.In, Verbs.Out, Verbs.Up, Verbs.Down);

            // register observation verbs
            Verbs.Look = context.Dictionary.RegisterVerb("look");
            context.Dictionary.RegisterVerbAlias("l", Verbs.Look);
            AddGrammarRule(Verbs.Look);
            // The preposition comes before any noun, so ParseMatchedWords stores it in Preposition
            // and not in IndirectPreposition: "look under bed" gives Preposition Under and
            // DirectObject.Noun for bed.
            AddCustomGrammarRule(Verbs.Look).AddToken(EnglishGrammarTokenType.Preposition, Prepositions.At, Prepositions.Behind, Prepositions.Under).AddToken(EnglishGrammarTokenType.Object);

            Verbs.Examine = context.Dictionary.RegisterVerb("examine");
            context.Dictionary.RegisterVerbAlias("x", Verbs.Examine);
            context.Dictionary.RegisterVerbAlias("exam", Verbs.Examine);
            context.Dictionary.RegisterVerbAlias("describe", Verbs.Examine);
            context.Dictionary.RegisterVerbAlias("check", Verbs.Examine);
            AddGrammarRule(Verbs.Examine, EnglishGrammarTokenType.Object);

            Verbs.Inventory = context.Dictionary.RegisterVerb("inventory");
            context.Dictionary.RegisterVerbAlias("i", Verbs.Inventory);


            // register object manipulation verbs
            Verbs.Take = context.Dictionary.RegisterVerb("take");
            context.Dictionary.RegisterVerbAlias("get", Verbs.Take);
            context.Dictionary.RegisterVerbAlias("carry", Verbs.Take);
            context.Dictionary.RegisterVerbAlias("grab", Verbs.Take);
            context.Dictionary.RegisterVerbAlias("hold", Verbs.Take);
            AddGrammarRule(Verbs.Take, EnglishGrammarTokenType.Object);
            // "take all" fills the Determiner slot instead of an object, giving a command with
            // Determiner set to All's id and no DirectObject.
            AddCustomGrammarRule(Verbs.Take).AddToken(EnglishGrammarTokenType.Determiner, HelperWords.All, HelperWords.Everything);

            Verbs.Drop = context.Dictionary.RegisterVerb("drop");
            context.Dictionary.RegisterVerbAlias("discard", Verbs.Drop);
            AddGrammarRule(Verbs.Drop, EnglishGrammarTokenType.Object);

            //  PICK UP
            //  PUT IN / PUT IN
            //  PUT ON
            Verbs.Pick = context.Dictionary.RegisterVerb("pick");
            // Pick is only reachable with its postposition: "pick up lamp" gives Postposition Up
            // and DirectObject lamp. No rule exists for "pick lamp", so it returns null.
            AddCustomGrammarRule(Verbs.Pick).AddToken(EnglishGrammarTokenType.Postposition, Postpositions.Up).AddToken(EnglishGrammarTokenType.Object);

            Verbs.Put = context.Dictionary.RegisterVerb("put");
            // "put ball in box" gives DirectObject ball, IndirectPreposition In and IndirectObject
            // box, because the preposition comes after the first noun.
            AddCustomGrammarRule(Verbs.Put).AddToken(EnglishGrammarTokenType.Object).AddToken(EnglishGrammarTokenType.Preposition, Prepositions.Onto, Prepositions.On, Prepositions.In, Prepositions.Into, Prepositions.Under, Prepositions.Behind).AddToken(EnglishGrammarTokenType.Object);
            // Either word order gives Postposition Down, because "put down lamp" and "put lamp
            // down" match different rules but ParseMatchedWords fills the same slot.
            AddCustomGrammarRule(Verbs.Put).AddToken(EnglishGrammarTokenType.Postposition, Postpositions.Down).AddToken(EnglishGrammarTokenType.Object);
            AddCustomGrammarRule(Verbs.Put).AddToken(EnglishGrammarTokenType.Object).AddToken(EnglishGrammarTokenType.Postposition, Postpositions.Down);

            Verbs.Give = context.Dictionary.RegisterVerb("give");
            AddCustomGrammarRule(Verbs.Give).AddToken(EnglishGrammarTokenType.Object).AddToken(EnglishGrammarTokenType.Preposition, Prepositions.To).AddToken(EnglishGrammarTokenType.Object);

            Verbs.Wear = context.Dictionary.RegisterVerb("wear");
            context.Dictionary.RegisterVerbAlias("don", Verbs.Wear);
            AddCustomGrammarRule(Verbs.Wear).AddToken(EnglishGrammarTokenType.Object);

            //  TAKE OFF
            AddCustomGrammarRule(Verbs.Take).AddToken(EnglishGrammarTokenType.Preposition, Prepositions.Off).AddToken(EnglishGrammarTokenType.Object);
            AddCustomGrammarRule(Verbs.Take).AddToken(EnglishGrammarTokenType.Object).AddToken(EnglishGrammarTokenType.Preposition, Prepositions.Off);


            // register context-sensitive verbs
            Verbs.Dig = context.Dictionary.RegisterVerb("dig");
            AddCustomGrammarRule(Verbs.Dig).AddToken(EnglishGrammarTokenType.Preposition, Prepositions.With).AddToken(EnglishGrammarTokenType.Object);

            Verbs.Force = context.Dictionary.RegisterVerb("force");
            context.Dictionary.RegisterVerbAlias("pry", Verbs.Force);
            AddCustomGrammarRule(Verbs.Force).AddToken(EnglishGrammarTokenType.Object);
            AddCustomGrammarRule(Verbs.Force).AddToken(EnglishGrammarTokenType.Object).AddToken(EnglishGrammarTokenType.Preposition, Prepositions.With).AddToken(EnglishGrammarTokenType.Object);

            Verbs.Talk = context.Dictionary.RegisterVerb("talk");
            context.Dictionary.RegisterVerbAlias("chat", Verbs.Talk);
            context.Dictionary.RegisterVerbAlias("speak", Verbs.Talk);
            AddCustomGrammarRule(Verbs.Talk).AddToken(EnglishGrammarTokenType.Preposition, Prepositions.With, Prepositions.To).AddToken(EnglishGrammarTokenType.Object);

            Verbs.Yell = context.Dictionary.RegisterVerb("yell");
            context.Dictionary.RegisterVerbAlias("shout", Verbs.Yell);
            AddCustomGrammarRule(Verbs.Yell).AddToken(EnglishGrammarTokenType.Preposition, Prepositions.With, Prepositions.To).AddToken(EnglishGrammarTokenType.Object);

            Verbs.Whisper = context.Dictionary.RegisterVerb("whisper");
            AddCustomGrammarRule(Verbs.Whisper).AddToken(EnglishGrammarTokenType.Preposition, Prepositions.With, Prepositions.To).AddToken(EnglishGrammarTokenType.Object);

            Verbs.Open = context.Dictionary.RegisterVerb("open");
            AddGrammarRule(Verbs.Open, EnglishGrammarTokenType.Object);

            Verbs.Close = context.Dictionary.RegisterVerb("close");
            context.Dictionary.RegisterVerbAlias("shut", Verbs.Close);
            AddGrammarRule(Verbs.Close, EnglishGrammarTokenType.Object);

            Verbs.Lock = context.Dictionary.RegisterVerb("lock");
            AddCustomGrammarRule(Verbs.Lock).AddToken(EnglishGrammarTokenType.Object);
            AddCustomGrammarRule(Verbs.Lock).AddToken(EnglishGrammarTokenType.Object).AddToken(EnglishGrammarTokenType.Preposition, Prepositions.With).AddToken(EnglishGrammarTokenType.Object);

            Verbs.Unlock = context.Dictionary.RegisterVerb("unlock");
            AddCustomGrammarRule(Verbs.Unlock).AddToken(EnglishGrammarTokenType.Object);
            AddCustomGrammarRule(Verbs.Unlock).AddToken(EnglishGrammarTokenType.Object).AddToken(EnglishGrammarTokenType.Preposition, Prepositions.With).AddToken(EnglishGrammarTokenType.Object);

            Verbs.Pull = context.Dictionary.RegisterVerb("pull");
            context.Dictionary.RegisterVerbAlias("drag", Verbs.Pull);
            AddGrammarRule(Verbs.Pull, EnglishGrammarTokenType.Object);

            Verbs.Push = context.Dictionary.RegisterVerb("push");
            context.Dictionary.RegisterVerbAlias("press", Verbs.Push);
            AddGrammarRule(Verbs.Push, EnglishGrammarTokenType.Object);

            Verbs.Use = context.Dictionary.RegisterVerb("use");
            AddGrammarRule(Verbs.Use, EnglishGrammarTokenType.Object);
            AddCustomGrammarRule(Verbs.Use).AddToken(EnglishGrammarTokenType.Object).AddToken(EnglishGrammarTokenType.Preposition, Prepositions.With, Prepositions.On).AddToken(EnglishGrammarTokenType.Object);

            Verbs.Read = context.Dictionary.RegisterVerb("read");
            AddGrammarRule(Verbs.Read, EnglishGrammarTokenType.Object);

            Verbs.Fill = context.Dictionary.RegisterVerb("fill");
            AddCustomGrammarRule(Verbs.Fill).AddToken(EnglishGrammarTokenType.Object);
            AddCustomGrammarRule(Verbs.Fill).AddToken(EnglishGrammarTokenType.Object).AddToken(EnglishGrammarTokenType.Preposition, Prepositions.With, Prepositions.From).AddToken(EnglishGrammarTokenType.Object);

            Verbs.Kick = context.Dictionary.RegisterVerb("kick");
            AddGrammarRule(Verbs.Kick, EnglishGrammarTokenType.Object);

            Verbs.Break = context.Dictionary.RegisterVerb("break");
            context.Dictionary.RegisterVerbAlias("crunch", Verbs.Break);
            context.Dictionary.RegisterVerbAlias("smash", Verbs.Break);
            AddGrammarRule(Verbs.Break, EnglishGrammarTokenType.Object);
            AddCustomGrammarRule(Verbs.Break).AddToken(EnglishGrammarTokenType.Object).AddToken(EnglishGrammarTokenType.Preposition, Prepositions.With).AddToken(EnglishGrammarTokenType.Object);

            Verbs.Replace = context.Dictionary.RegisterVerb("replace");
            AddGrammarRule(Verbs.Replace, EnglishGrammarTokenType.Object);

            Verbs.Fix = context.Dictionary.RegisterVerb("fix");
            AddGrammarRule(Verbs.Fix, EnglishGrammarTokenType.Object);
            AddCustomGrammarRule(Verbs.Fix).AddToken(EnglishGrammarTokenType.Object).AddToken(EnglishGrammarTokenType.Preposition, Prepositions.With).AddToken(EnglishGrammarTokenType.Object);

            Verbs.Pour = context.Dictionary.RegisterVerb("pour");
            AddCustomGrammarRule(Verbs.Pour).AddToken(EnglishGrammarTokenType.Object).AddToken(EnglishGrammarTokenType.Preposition, Prepositions.Into, Prepositions.Onto, Prepositions.In, Prepositions.On).AddToken(EnglishGrammarTokenType.Object);

            Verbs.Lubricate = context.Dictionary.RegisterVerb("lubricate");
            AddGrammarRule(Verbs.Lubricate, EnglishGrammarTokenType.Object);
            AddCustomGrammarRule(Verbs.Lubricate).AddToken(EnglishGrammarTokenType.Object).AddToken(EnglishGrammarTokenType.Preposition, Prepositions.With).AddToken(EnglishGrammarTokenType.Object);

            Verbs.Clean = context.Dictionary.RegisterVerb("clean");
            AddGrammarRule(Verbs.Clean, EnglishGrammarTokenType.Object);
            AddCustomGrammarRule(Verbs.Clean).AddToken(EnglishGrammarTokenType.Object).AddToken(EnglishGrammarTokenType.Preposition, Prepositions.With).AddToken(EnglishGrammarTokenType.Object);

            Verbs.Search = context.Dictionary.RegisterVerb("search");
            AddGrammarRule(Verbs.Search, EnglishGrammarTokenType.Object);
            AddCustomGrammarRule(Verbs.Search).AddToken(EnglishGrammarTokenType.Preposition, Prepositions.Behind, Prepositions.Under).AddToken(EnglishGrammarTokenType.Object);

            Verbs.Hide = context.Dictionary.RegisterVerb("hide");
            AddGrammarRule(Verbs.Hide, EnglishGrammarTokenType.Object);
            AddCustomGrammarRule(Verbs.Hide).AddToken(EnglishGrammarTokenType.Object).AddToken(EnglishGrammarTokenType.Preposition, Prepositions.Behind, Prepositions.Under).AddToken(EnglishGrammarTokenType.Object);

            Verbs.Sit = context.Dictionary.RegisterVerb("sit");
            AddGrammarRule(Verbs.Sit);
            AddCustomGrammarRule(Verbs.Sit).AddToken(EnglishGrammarTokenType.Preposition, Prepositions.In, Prepositions.Into, Prepositions.On, Prepositions.Onto).AddToken(EnglishGrammarTokenType.Object);
            // "sit down on chair" gives Postposition Down, Preposition On and DirectObject chair;
            // "sit on chair" matches the rule above with the same result except Postposition.
            AddCustomGrammarRule(Verbs.Sit).AddToken(EnglishGrammarTokenType.Postposition, Postpositions.Down).AddToken(EnglishGrammarTokenType.Preposition, Prepositions.In, Prepositions.Into, Prepositions.On, Prepositions.Onto).AddToken(EnglishGrammarTokenType.Object);


            Verbs.Stand = context.Dictionary.RegisterVerb("stand");
            AddGrammarRule(Verbs.Stand);
            AddCustomGrammarRule(Verbs.Stand).AddToken(EnglishGrammarTokenType.Postposition, Postpositions.Up);

            Verbs.Lie = context.Dictionary.RegisterVerb("lie");
            AddCustomGrammarRule(Verbs.Lie).AddToken(EnglishGrammarTokenType.Preposition, Prepositions.In, Prepositions.Into, Prepositions.On, Prepositions.Onto).AddToken(EnglishGrammarTokenType.Object);
            AddCustomGrammarRule(Verbs.Lie).AddToken(EnglishGrammarTokenType.Postposition, Postpositions.Down).AddToken(EnglishGrammarTokenType.Preposition, Prepositions.In, Prepositions.Into, Prepositions.On, Prepositions.Onto).AddToken(EnglishGrammarTokenType.Object);


            Verbs.Hit = context.Dictionary.RegisterVerb("hit");
            context.Dictionary.RegisterVerbAlias("attack", Verbs.Hit);
            context.Dictionary.RegisterVerbAlias("kill", Verbs.Hit);
            context.Dictionary.RegisterVerbAlias("punch", Verbs.Hit);
            AddGrammarRule(Verbs.Hit, EnglishGrammarTokenType.Object);
            AddCustomGrammarRule(Verbs.Hit).AddToken(EnglishGrammarTokenType.Object).AddToken(EnglishGrammarTokenType.Preposition, Prepositions.With).AddToken(EnglishGrammarTokenType.Object);

            Verbs.Drink = context.Dictionary.RegisterVerb("drink");
            AddGrammarRule(Verbs.Drink, EnglishGrammarTokenType.Object);

            Verbs.Eat = context.Dictionary.RegisterVerb("eat");
            AddGrammarRule(Verbs.Eat, EnglishGrammarTokenType.Object);

            Verbs.Steal = context.Dictionary.RegisterVerb("steal");
            AddGrammarRule(Verbs.Steal, EnglishGrammarTokenType.Object);

            Verbs.Pet = context.Dictionary.RegisterVerb("pet");
            context.Dictionary.RegisterVerbAlias("cuddle", Verbs.Pet);
            AddCustomGrammarRule(Verbs.Pet).AddToken(EnglishGrammarTokenType.Object);
            AddCustomGrammarRule(Verbs.Pet).AddToken(EnglishGrammarTokenType.Object).AddToken(EnglishGrammarTokenType.Preposition, Prepositions.With).AddToken(EnglishGrammarTokenType.Object);

            Verbs.Tie = context.Dictionary.RegisterVerb("tie");
            context.Dictionary.RegisterVerbAlias("bind", Verbs.Tie);
            context.Dictionary.RegisterVerbAlias("lash", Verbs.Tie);
            context.Dictionary.RegisterVerbAlias("knot", Verbs.Tie);
            context.Dictionary.RegisterVerbAlias("fasten", Verbs.Tie);
            AddCustomGrammarRule(Verbs.Tie).AddToken(EnglishGrammarTokenType.Object);
            AddCustomGrammarRule(Verbs.Tie).AddToken(EnglishGrammarTokenType.Object).AddToken(EnglishGrammarTokenType.Preposition, Prepositions.To, Prepositions.Onto).AddToken(EnglishGrammarTokenType.Object);


            Verbs.Untie = context.Dictionary.RegisterVerb("untie");
            context.Dictionary.RegisterVerbAlias("unfasten", Verbs.Untie);
            context.Dictionary.RegisterVerbAlias("unbind", Verbs.Untie);
            context.Dictionary.RegisterVerbAlias("unlash", Verbs.Untie);
            AddCustomGrammarRule(Verbs.Untie).AddToken(EnglishGrammarTokenType.Object);
            AddCustomGrammarRule(Verbs.Untie).AddToken(EnglishGrammarTokenType.Object).AddToken(EnglishGrammarTokenType.Preposition, Prepositions.From).AddToken(EnglishGrammarTokenType.Object);

            Verbs.Cut = context.Dictionary.RegisterVerb("cut");
            context.Dictionary.RegisterVerbAlias("rip", Verbs.Cut);
            context.Dictionary.RegisterVerbAlias("slice", Verbs.Cut);
            context.Dictionary.RegisterVerbAlias("slit", Verbs.Cut);
            context.Dictionary.RegisterVerbAlias("shear", Verbs.Cut);
            AddCustomGrammarRule(Verbs.Cut).AddToken(EnglishGrammarTokenType.Object);
            AddCustomGrammarRule(Verbs.Cut).AddToken(EnglishGrammarTokenType.Postposition, Postpositions.Off).AddToken(EnglishGrammarTokenType.Object);
            AddCustomGrammarRule(Verbs.Cut).AddToken(EnglishGrammarTokenType.Object).AddToken(EnglishGrammarTokenType.Preposition, Prepositions.With, Prepositions.From).AddToken(EnglishGrammarTokenType.Object);
            // "cut off rope with knife" traces to Postposition Off, DirectObject rope,
            // IndirectPreposition With and IndirectObject knife.
            AddCustomGrammarRule(Verbs.Cut).AddToken(EnglishGrammarTokenType.Postposition, Postpositions.Off).AddToken(EnglishGrammarTokenType.Object).AddToken(EnglishGrammarTokenType.Preposition, Prepositions.With, Prepositions.From).AddToken(EnglishGrammarTokenType.Object);

            Verbs.Climb = context.Dictionary.RegisterVerb("climb");
            AddCustomGrammarRule(Verbs.Climb).AddToken(EnglishGrammarTokenType.Object);
            // One slot lists four postpositions, so "climb up tree", "climb down tree", "climb in
            // tree" and "climb out tree" all match this rule.
            AddCustomGrammarRule(Verbs.Climb).AddToken(EnglishGrammarTokenType.Postposition, Postpositions.Up, Postpositions.Down, Postpositions.In, Postpositions.Out).AddToken(EnglishGrammarTokenType.Object);

            Verbs.Cast = context.Dictionary.RegisterVerb("cast");
            AddGrammarRule(Verbs.Cast, EnglishGrammarTokenType.Object);
            AddGrammarRule(Verbs.Cast, EnglishGrammarTokenType.AnyWord);
            AddCustomGrammarRule(Verbs.Cast).AddToken(EnglishGrammarTokenType.Object).AddToken(EnglishGrammarTokenType.Preposition, Prepositions.On).AddToken(EnglishGrammarTokenType.Object);
            // With a free word first, no noun precedes "on", so "cast <word> on door" fills Arg,
            // Preposition On and DirectObject door. The object form above instead gives
            // DirectObject, IndirectPreposition and IndirectObject.
            AddCustomGrammarRule(Verbs.Cast).AddToken(EnglishGrammarTokenType.AnyWord).AddToken(EnglishGrammarTokenType.Preposition, Prepositions.On).AddToken(EnglishGrammarTokenType.Object);

            Verbs.Brew = context.Dictionary.RegisterVerb("brew");
            AddGrammarRule(Verbs.Brew, EnglishGrammarTokenType.AnyWord);

            Verbs.Spells = context.Dictionary.RegisterVerb("spells");
            AddGrammarRule(Verbs.Spells);

            // Registered just before Turn because Turn's last rule lists these ids in a Helper
            // slot.
            HelperWords.Left = context.Dictionary.AddHelper("left");
            HelperWords.Right = context.Dictionary.AddHelper("right");

            Verbs.Turn = context.Dictionary.RegisterVerb("turn");
            context.Dictionary.RegisterVerbAlias("switch", Verbs.Turn);
            context.Dictionary.RegisterVerbAlias("rotate", Verbs.Turn);
            AddCustomGrammarRule(Verbs.Turn).AddToken(EnglishGrammarTokenType.Object);
            // "turn lamp on" sets IndirectPreposition On, while "turn on lamp" in the next rule
            // sets Preposition On; handlers must check both fields.
            AddCustomGrammarRule(Verbs.Turn).AddToken(EnglishGrammarTokenType.Object).AddToken(EnglishGrammarTokenType.Preposition, Prepositions.Off, Prepositions.On);
            AddCustomGrammarRule(Verbs.Turn).AddToken(EnglishGrammarTokenType.Preposition, Prepositions.Off, Prepositions.On).AddToken(EnglishGrammarTokenType.Object);
            // "turn dial left to 5" traces to DirectObject dial, VerbParameter Left's id and
            // IndirectPreposition To. A number token that the dictionary does not hold becomes an
            // Unknown word, so if ApplyRule keeps it, its text ends up in Arg.
            AddCustomGrammarRule(Verbs.Turn).AddToken(EnglishGrammarTokenType.Object).AddToken(EnglishGrammarTokenType.Helper, HelperWords.Left, HelperWords.Right).AddToken(EnglishGrammarTokenType.Preposition, Prepositions.To).AddToken(EnglishGrammarTokenType.AnyNumber);

            Verbs.Flip = context.Dictionary.RegisterVerb("flip");
            AddCustomGrammarRule(Verbs.Flip).AddToken(EnglishGrammarTokenType.Object);

            Verbs.Enter = context.Dictionary.RegisterVerb("enter");
            AddCustomGrammarRule(Verbs.Enter).AddToken(EnglishGrammarTokenType.Object);
            // "enter 42 into keypad" gives the number's text through the Unknown path, Preposition
            // Into (no noun yet) and DirectObject keypad.
            AddCustomGrammarRule(Verbs.Enter).AddToken(EnglishGrammarTokenType.AnyNumber).AddToken(EnglishGrammarTokenType.Preposition, Prepositions.On, Prepositions.Into).AddToken(EnglishGrammarTokenType.Object);
        }


        /// <summary>
        /// Passes a flat list of token types to grammar.AddRule; used where a slot accepts any word
        /// of its type and needs no list of allowed ids.
        /// </summary>
        void AddGrammarRule(int verb, params EnglishGrammarTokenType[] tokenTypes)
        {
            grammar.AddRule(verb, tokenTypes);
        }

        /// <summary>
        /// Creates a rule for the verb through AddRuleForVerb and returns it so that callers can
        /// chain AddToken calls, each naming the next slot's token type and, optionally, the word
        /// ids allowed there.
        /// </summary>
        EnglishGrammarRule AddCustomGrammarRule(int verb, params EnglishGrammarTokenType[] tokenTypes)
        {
            return grammar.AddRuleForVerb(verb);
        }

        /// <summary>
        /// Every rejection path returns null: blank input, a first token with no verb meaning, no
        /// matching rule, or a null from ApplyRule. Callers must treat null as input that was not
        /// understood.
        /// </summary>
        public ParsedCommand Parse(GameContext context, string input)
        {
            if (string.IsNullOrWhiteSpace(input))
            {
                return null;
            }

            var words = ConvertInputToWords(context, input);

            // Word order is strict: "lamp take" returns null because only the first token is
            // checked for a verb meaning.
            if (words == null || words.Count == 0 || words[0].All(w => w.Type != WordType.Verb))
            {
                return null;
            }

            // Single throws if the first token has more than one Verb meaning, so a spelling must
            // not map to two verbs; any non-verb meanings of that token are ignored here.
            var verb = words[0].Single(w => w.Type == WordType.Verb);

            if (words.Count == 1)
            {
                return ReturnSingleVerbSentence(verb);
            }

            // Exactly two tokens with verb Help skip the grammar. FirstOrDefault cannot yield null
            // because ConvertInputToWords never keeps an empty array, and an unregistered word
            // still arrives as an Unknown word. Longer help requests fall through to the rules.
            if (words.Count == 2 && verb.Id == Verbs.Help)
            {
                return ReturnHelpSentence(verb, words[1].FirstOrDefault());
            }

            // The rule search receives the full token list, verb token included.
            var matchedRule = grammar.FindMatchingRule(verb, words);

            if (matchedRule == null)
            {
                return null;
            }

            // ApplyRule returns a flat Word array; a null result here is treated like a missing
            // rule.
            var matchedWords = grammar.ApplyRule(matchedRule, verb, words);

            if (matchedWords == null)
            {
                return null;
            }

            return ParseMatchedWords(matchedWords);
        }

        /// <summary>
        /// Reads a bare object phrase with no verb or grammar rules: "red ball" gives Adjectives
        /// holding red's id and Noun set to ball's id.
        /// </summary>
        public ParsedObjectReference ParseObject(GameContext context, string input)
        {
            if (string.IsNullOrWhiteSpace(input))
            {
                return null;
            }

            var words = ConvertInputToWords(context, input);

            if (words == null || words.Count == 0)
            {
                return null;
            }

            // Every token must have at least one noun or adjective meaning; one unknown or
            // preposition-only token makes the whole phrase fail.
            if (!words.All(meanings => meanings.Any(w => w.Type == WordType.Noun || w.Type == WordType.Adjective)))
            {
                return null;
            }

            var reference = new ParsedObjectReference();

            for (int index = 0; index < words.Count; index++)
            {
                // SingleOrDefault throws if a token carries two noun meanings or two adjective
                // meanings.
                var noun = words[index].SingleOrDefault(w => w.Type == WordType.Noun);
                var adjective = words[index].SingleOrDefault(w => w.Type == WordType.Adjective);

                // A noun may only be the last token, so "ball red" returns null. A token with both
                // a noun and an adjective meaning is also rejected when it is not last, even
                // though its adjective meaning would fit.
                if ((noun != null) && (index != words.Count - 1))
                {
                    return null;
                }

                if (noun != null)
                {
                    reference.Noun = noun.Id;
                }

                // In last place, a token with both meanings sets Noun and also adds its adjective
                // id.
                if (adjective != null)
                {
                    reference.Adjectives.Add(adjective.Id);
                }
            }

            if ((reference.Adjectives.Count == 0) && !reference.Noun.HasValue)
            {
                return null;
            }

            return reference;
        }

        /// <summary>
        /// Uses the base form text instead of an id, so an unregistered topic reaches the caller as
        /// typed, in lower case.
        /// </summary>
        private ParsedCommand ReturnHelpSentence(Word verb, Word word)
        {
            return new ParsedCommand { Verb = verb.Id, HelpTopic = word.WordBaseForm };
        }

        /// <summary>
        /// Lower-cases the input and splits only on spaces and tabs, so punctuation stays attached
        /// and "lamp." is a different token from "lamp". The result holds one meaning array per
        /// kept token, in input order: "  Take   THE lamp" yields the tokens "take", "the" and
        /// "lamp".
        /// </summary>
        private static List<Word[]> ConvertInputToWords(GameContext context, string input)
        {
            var tokens = input.Trim().ToLower().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            var words = new List<Word[]>();

            foreach (var token in tokens)
            {
                // Returns every registered meaning of the spelling, for example a preposition and
                // a postposition for "on".
                var wordsInToken = context.Dictionary.FindAll(token);

                if (wordsInToken.Length == 0)
                {
                    // The placeholder keeps the raw lower-cased text in WordBaseForm and sets no
                    // Id; that text is what later reaches Arg or HelpTopic.
                    wordsInToken = new Word[] { new Word { Type = WordType.Unknown, WordBaseForm = token } };
                }

                // Only determiners flagged IsDiscardable are removed; meanings of every other
                // type, Unknown included, pass through.
                wordsInToken = wordsInToken
                    .Where(w => (w.Type != WordType.Determiner || !w.IsDiscardable))
                    .ToArray();

                // A token whose every meaning was removed is dropped completely, so positions
                // shift. If "the" is discardable, "take the lamp" yields two entries, and the list
                // never holds an empty array.
                if (wordsInToken.Length == 0)
                {
                    continue;
                }

                words.Add(wordsInToken);
            }

            return words;
        }

        /// <summary>
        /// Walks the matched words in order, and hasDirectObject flips on the first noun. Before
        /// that point adjectives and prepositions belong to the direct object side; after it they
        /// belong to the indirect side. For "put red ball in box": red goes into
        /// DirectObject.Adjectives, ball into DirectObject.Noun, In into IndirectPreposition and
        /// box into IndirectObject.Noun.
        /// </summary>
        private static ParsedCommand ParseMatchedWords(Word[] matchedWords)
        {
            var command = new ParsedCommand();
            var hasDirectObject = false;

            foreach (var matchedWord in matchedWords)
            {
                if (matchedWord.Type == WordType.Verb)
                {
                    command.Verb = matchedWord.Id;
                }
                else if (matchedWord.Type == WordType.Noun)
                {
                    // There are only two object slots; a third noun overwrites
                    // IndirectObject.Noun.
                    if (!hasDirectObject)
                    {
                        if (command.DirectObject == null)
                        {
                            command.DirectObject = new ParsedObjectReference();
                        }

                        command.DirectObject.Noun = matchedWord.Id;
                        hasDirectObject = true;
                    }
                    else
                    {
                        if (command.IndirectObject == null)
                        {
                            command.IndirectObject = new ParsedObjectReference();
                        }

                        command.IndirectObject.Noun = matchedWord.Id;
                    }
                }
                else if (matchedWord.Type == WordType.Adjective)
                {
                    // Adjectives do not flip hasDirectObject, so any number of them before the
                    // first noun collect on DirectObject; in "put ball in wooden box", wooden goes
                    // to IndirectObject.
                    if (!hasDirectObject)
                    {
                        if (command.DirectObject == null)
                        {
                            command.DirectObject = new ParsedObjectReference();
                        }

                        command.DirectObject.Adjectives.Add(matchedWord.Id);
                    }
                    else
                    {
                        if (command.IndirectObject == null)
                        {
                            command.IndirectObject = new ParsedObjectReference();
                        }

                        command.IndirectObject.Adjectives.Add(matchedWord.Id);
                    }
                }
                else if (matchedWord.Type == WordType.Preposition)
                {
                    // A preposition before any noun, as in "look at lamp", fills Preposition; one
                    // after a noun fills IndirectPreposition. A second preposition on the same
                    // side overwrites the first.
                    if (hasDirectObject)
                    {
                        command.IndirectPreposition = matchedWord.Id;
                    }
                    else
                    {
                        command.Preposition = matchedWord.Id;
                    }
                }
                else if (matchedWord.Type == WordType.Postposition)
                {
                    // Single slot; a later postposition overwrites an earlier one.
                    command.Postposition = matchedWord.Id;
                }
                else if (matchedWord.Type == WordType.HelperWord || matchedWord.Type == WordType.Verb)
                {
                    // Helper word ids such as Left or Right are stored here.
                    command.VerbParameter = matchedWord.Id;
                }
                else if (matchedWord.Type == WordType.Unknown)
                {
                    // Unknown words, such as free names or numbers that are not in the dictionary,
                    // are kept as text; the last one wins.
                    command.Arg = matchedWord.WordBaseForm;
                }
                else if (matchedWord.Type == WordType.Determiner)
                {
                    // Only non-discardable determiners get this far, such as All or Everything in
                    // "take all".
                    command.Determiner = matchedWord.Id;
                }
            }

            return command;
        }


        /// <summary>
        /// Single-word input yields a command only if the grammar holds a token-less rule for the
        /// verb, such as those added by AddGrammarRule(Verbs.Look); otherwise the caller gets null.
        /// </summary>
        private ParsedCommand ReturnSingleVerbSentence(Word verb)
        {
            if (grammar.HasEmptyRule(verb))
            {
                return new ParsedCommand { Verb = verb.Id };
            }

            return null;
        }
    }
}
