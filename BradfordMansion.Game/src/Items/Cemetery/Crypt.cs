/*
 * Shared base for the cemetery's crypt plaques. It sets a default long description and a read
 * text, and answers open, force and force-with commands with a refusal message, so no crypt opens
 * through this class. Each handler returns true, which marks the command as handled by the crypt.
 * Subclasses set their own short name and read text, and may override the long text or the force
 * handlers.
 */
using StorytellerEngine.GameEntities;

namespace BradfordMansion.Game.Items.Cemetery;

public class Crypt : ReadableProp
{
    public Crypt(string internalId) : base(internalId)
    {
        ShortDescription = "funerary recess";

        LongDescription =
            @"A white marble plaque is used to cover the funerary recess, which
contains the remains of a Bradford ancestor. There is some text on the plaque.";

        ReadDescription = "??";
    }

    protected override bool OnOpen()
    {
        Say(@"We in this game do not support grave robbing, at least not without reason.
					And you have no reason to open " + TheDesc + ".");
        return true;
    }

    protected override bool OnForce()
    {
        Say(@"We in this game do not support grave robbing, at least not without reason.
					And you have no reason to open " + TheDesc + ".");
        return true;
    }

    protected override bool OnForceWith(Item item)
    {
        // A crowbar gets only the plain refusal. Any other item also gets a line saying it cannot
        // force the crypt.
        if (item is Items.Garden.Crowbar)
        {
            Say(@"We in this game do not support grave robbing, at least not without reason.
					And you have no reason to open " + TheDesc + ".");
        }
        else
        {
            Say($@"First, {item.TheDesc} cannot be used to force {this.TheDesc}. Second, even if if would
					be possible, we in this game do not support grave robbing, at least not without reason.
					And you have no reason to open {this.TheDesc}.");
        }

        return true;
    }
}
