/*
 * Declares a crypt plaque whose read text holds two inscriptions and a closing line. It keeps the
 * base long description and the shared refusals to open or force.
 */
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Items.Cemetery;

[Words("second northern marble funerary, crypt plaque recess")]
public class SecondNorthernCrypt : Crypt
{
    public SecondNorthernCrypt() : base("SecondNorthernCrypt")
    {
        ShortDescription = "second northern crypt";
        ReadDescription = "{white}Abraham Bradford{}\r\n$\r\n{yellow}1908 - 1957{}\r\n\r\n{white}Hazel Scarlett Bradford{}\r\n$\r\n{yellow}1914 - 1985{}\r\n\r\nIn loving memory.";
    }
}
