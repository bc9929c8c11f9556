/*
 * An activated sigil costing 2 bones. It moves its card to an empty slot on its own side chosen by
 * the player, then deals 1 damage to whatever card faces the new slot.
 */
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;

namespace Terrariascryption;

public class Leap : ActivatedAbilityBehaviour
{
    public static Ability ability;
    public override Ability Ability => ability;
    public override int BonesCost => 2;

    /// <summary>
    /// Recomputed on every access, so both the activation check and the choice see the board as it
    /// is at that moment.
    /// </summary>
    private List<CardSlot> EmptySlots => BoardManager.Instance.GetSlots(!base.Card.OpponentCard).FindAll(slot => slot.Card == null);

    public override bool CanActivate() => EmptySlots.Count > 0;

    public override IEnumerator Activate()
    {
        yield return BoardManager.Instance.ChooseSlot(EmptySlots, false);
        CardSlot target = BoardManager.Instance.LastSelectedSlot;
        // If no slot was selected, the activation ends before the move, the trigger or any damage.
        if (target == null)
            yield break;
        yield return BoardManager.Instance.AssignCardToSlot(base.Card, target);
        yield return base.PreSuccessfulTriggerSequence();
        if (target.opposingSlot.Card != null)
            yield return target.opposingSlot.Card.TakeDamage(1, base.Card);
        yield return base.LearnAbility(0.1f);
    }
}
