/*
 * Defines the cellar light switch, which does nothing until the CellarCircuitBreakerFixed game
 * flag is set; any earlier flip only prints a message and sets TriedCellarLights. Once the breaker
 * is fixed, turning the switch on or off goes to the base Lightswitch for the three listed rooms,
 * then prints the light message.
 */
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Items.Cellar;

[Words("cellar light,switch lightswitch light")]
public class CellarLightSwitch : Lightswitch
{
    public CellarLightSwitch() : base(nameof(CellarLightSwitch))
    {
        ShortDescription = "lightswitch";
        LongDescription = "Looks like the light switch for the cellar.";
        // Lets the switch be seen even when the cellar rooms are dark.
        Flags |= ItemFlags.VisibleInDarkness;
        RoomsConnectedToSwitch = new[] { "Larder", "RootCellar", "WineCellar" };
    }

    protected override bool OnTurnOn()
    {
        if (!GameState.HasGameFlag("CellarCircuitBreakerFixed"))
        {
            GameState.SetGameFlag("TriedCellarLights");
            Say("You flip " + TheDesc + " but nothing happens.");

            // Returning true ends the action here, so base.OnTurnOn is never reached.
            return true;
        }

        return base.OnTurnOn();
    }

    protected override bool OnTurnOff()
    {
        if (!GameState.HasGameFlag("CellarCircuitBreakerFixed"))
        {
            GameState.SetGameFlag("TriedCellarLights");
            Say("You flip " + TheDesc + " but nothing happens.");

            return true;
        }

        return base.OnTurnOff();
    }

    protected override void AfterTurnedOn()
    {
        base.AfterTurnedOn();

        Say("The lights turn on.");
    }

    protected override void AfterTurnedOff()
    {
        base.AfterTurnedOff();

        Say("The lights go out and it is now dark in the cellar.");
    }
}
