/*
 * Defines the crowbar, which scores one point when picked up. Use-with and use-on commands aimed
 * at the mausoleum door or the fifth northern crypt are routed into those items' ForceWith
 * methods, so using the crowbar on them behaves like forcing them with it. Using it alone only
 * asks for a target.
 */
using BradfordMansion.Game.Items.Cemetery;
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Items.Garden;

[Words("metal, crowbar")]
public class Crowbar : Item
{
    public Crowbar() : base(nameof(Crowbar))
    {
        ShortDescription = "crowbar";
        LongDescription = "A metal crowbar, about 50 centimeters in length (about 1.5 feet).";
        ScoreForPickingUp = 1;

        RegisterUseWithAndOnHandler<MausoleumDoor>(OnUseOnMausoleumDoor);

        RegisterUseWithAndOnHandler<FifthNorthernCrypt>(OnUseOnCrypt);
    }

    private void OnUseOnCrypt(FifthNorthernCrypt crypt)
    {
        // The bool result is ignored here. ForceWith prints its own messages for every case.
        crypt.ForceWith(this);
    }

    private void OnUseOnMausoleumDoor (MausoleumDoor door)
    {
        door.ForceWith(this);
    }
    
    protected override bool OnUse()
    {
        Say("Please specify how or with what you wish to use " + this.TheDesc + ".");
        return true;
    }
}
