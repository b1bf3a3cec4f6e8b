using StorytellerEngine;
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary;
using System.Collections.Generic;

namespace BradfordMansion.Game
{
    public class GameInfo : IGameInformation
    {
        public int MaxScore => 74;

        /// <summary>
        /// Must equal the name FrontOfMansion passes to its base constructor through nameof.
        /// Renaming that class changes that name, and this string would then no longer match.
        /// </summary>
        public string StartroomName => "FrontOfMansion";

        public string Title => "Bradford Mansion";

        public string Version => "Version: {yellow}1.2.2{} (post-ifcomp2019)";

        public string SaveGameVersion => "BRADFORD_1.1";

        public string Credits => @"Big thank you to the people who tested the game:
$
		- Beth Carver
$
		- Colin R. Dane
$
		- Erik Holm
$
		- Frida Lund
$
		- Greta Moss
$
		- Henry Nash
$
		- Ivy Park
$
		- Jonas Reed (also created the title image of the game)";

        public string Copyright => "an adventure game for IFCOMP 2019 by Alex Marlow <support@marlowgames.example>";

        /// <summary>
        /// Verbatim string, so line breaks and leading spaces are kept in the returned text and the
        /// brace tags are carried through unchanged.
        /// </summary>
        public string GetIntroText() => @"# Bradford Mansion
an adventure game for IFCOMP 2019 by Alex Marlow {blue}<support@marlowgames.example>{}

Version: {yellow}1.2.2{} (post-ifcomp2019)

# Introduction
It is a rainy evening as you arrive at the mansion of the late {white}Lord Bradford.{} 
It took several bus changes to get here, and a long walk from the nearest stop 
through a muddy forest road. Lord Bradford truly lives - or rather lived - in the
middle of nowhere.

You are a young associate at the {white}Twilight Brothers{} law firm. The assignment was simple,
visit the house of Lord Bradford and look for a last will and testament. The two sons of the
deceased very much would like to get their hands on the mansion, but a distant cousin says he is the
one to get the mansion. All three gave the assignment to the Twilights Brothers law firm
to dig up the will of the late Lord. And so here you are, looking for a will that supposedly
exists.

You open the heavy metal gates and let yourself in. There are lights on in the house, but 
this is no surprise: at least the butler and the maid remain in service to take care of the 
property until the new owner can be designated.

{cyan}If you need help with the game, just type {yellow}help{cyan} below!{}

";



        public string GetEpilogueText() => @"With the will found, you start your journey back to the
offices of the {white}Twilight Brothers{} law firm. Hopefully the inheritors will be satisfied
with whatever is in the will.

{yellow}THE END{}

Thank you for playing Bradford Mansion!";

        public bool HasAchievements => false;

        /// <summary>
        /// Builds a new empty array on each read, in line with HasAchievements returning false.
        /// </summary>
        public IEnumerable<Achievement> Achievements => new Achievement[] { };

        /// <summary>
        /// Initialised once to an empty dictionary, and each read returns that same instance.
        /// </summary>
        public IDictionary<string, string> HelpTopics { get; } = new Dictionary<string, string>();

    }
}
