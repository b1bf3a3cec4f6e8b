/*
 * Defines the thinned soap bar, whose one state-changing use is dissolving it in a cup of water to
 * make the soapy water item. Use-with and use-on always go through UseSoap and always report
 * success, so every target gets a message. Put-into checks several targets in turn and falls back
 * to the base only for the rest. The glass cabinet and its hinge get a hint toward dissolving the
 * soap first.
 */
using BradfordMansion.Game.Items.SecondFloor;
using StorytellerEngine.GameEntities;
using StorytellerEngine.GameLibrary.DSL;

namespace BradfordMansion.Game.Items.GroundFloor;

[Words("thin small,soap soapbar bar")]
public class SmallSoapBar : Item
{
    public SmallSoapBar() : base("SmallSoapBar")
    {
        ShortDescription = "small soapbar";
        LongDescription =
            "What used to be a fine bar of soap has thinned and waned and now doesn't even resemble it's former self. Plus, it is a little bit dirty.";
        ScoreForPickingUp = 1;
    }

    protected override bool OnUseWith(Item indirectObject)
    {
        UseSoap(indirectObject);
        return true;
    }

    protected override bool OnUseOn(Item indirectObject)
    {
        UseSoap(indirectObject);
        return true;
    }

    /// <summary>
    /// Only a CupOfWater changes state. The glass cabinet and its hinge get the dissolving hint,
    /// and anything else is refused with a single line.
    /// </summary>
    private void UseSoap(Item indirectObject)
    {
        if (indirectObject is CupOfWater waterCup)
        {
            PutSoapBarIntoWaterCup(waterCup);
        }
        else if (indirectObject is GlassCabinet || indirectObject is GlassCabinetHinge)
        {
            Say (
                "You cannot use " + TheDesc +
                " to lubricate the hinges, you need to get the lubricant inside the hinge. Maybe if you dissolved the soap in something?");
        }
        else
        {
            Say("That would just make a mess.");
        }
    }

    protected override bool OnPutOnto(Item indirectObject)
    {
        return base.OnPutOnto(indirectObject);
    }

    protected override bool OnPutInto(Item indirectObject)
    {
        // The CupOfWater test comes before the Cup test, so a water cup is always dissolved into
        // and never gets the empty-cup hint.
        if (indirectObject is CupOfWater waterCup)
        {
            PutSoapBarIntoWaterCup(waterCup);
            return true;
        }

        if (indirectObject is GlassCabinet ||
            indirectObject is GlassCabinetHinge)
        {
            Say(
                "You cannot use " + TheDesc +
                " to lubricate the hinges, you need to get the lubricant inside the hinge. Maybe if you dissolved the soap in something?");
            return true;
        }
        else if (indirectObject is Cup)
        {
            Say("The cup is empty. If you want to dissolve the soap in it, put some water in the cup first?");
            return true;
        }
        else if (indirectObject.InternalId == "ToiletToilet")
        {
            Say("There are specific chemicals to clean a toilet, I never heard of dropping soap into it. So I will not put it in.");
            return true;
        }

        return base.OnPutInto(indirectObject);
    }

    private void PutSoapBarIntoWaterCup(CupOfWater waterCup)
    {
        CupOfSoapWater newItem = GameState.Find<CupOfSoapWater>();

        // The water cup is swapped for the soap-water cup item, the soap is removed, and one point
        // is added.
        GameState.SwapItems(waterCup, newItem);
        GameState.RemoveItem(this);

        Say($"You dissolve {TheDesc} in {waterCup.TheDesc}.");
        GameState.AddScore(1);
    }
}
