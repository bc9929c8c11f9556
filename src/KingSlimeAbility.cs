using System.Collections;
using DiskCardGame;

namespace Terrariascryption;

public class KingSlimeAbility : Strafe
{
    public static Ability ability;
    public override Ability Ability => ability;

    protected override IEnumerator DoStrafe(CardSlot toLeft, CardSlot toRight)
    {
        // Only the edge of the board turns the slime back; a creature in the way is engulfed.
        if (movingLeft && toLeft == null)
            movingLeft = false;
        else if (!movingLeft && toRight == null)
            movingLeft = true;
        CardSlot destination = movingLeft ? toLeft : toRight;
        if (destination == null)
            yield break;
        if (destination.Card != null)
            yield return destination.Card.Die(false, base.Card);
        yield return base.MoveToSlot(destination, destination.Card == null);
    }
}
