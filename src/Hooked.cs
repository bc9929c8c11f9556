/*
 * When a card with this sigil resolves on the board, it fills the empty slot on each side with a
 * card. Each card's name is read from the CustomHookCardL or CustomHookCardR extended property.
 * The trigger sequence always runs first and the learn step last, whether or not a hook card
 * appeared.
 */
using System.Collections;
using DiskCardGame;
using InscryptionAPI.Card;

namespace Terrariascryption;

public class Hooked : AbilityBehaviour
{
    public static Ability ability;
    public override Ability Ability => ability;

    public override bool RespondsToResolveOnBoard() => true;

    public override IEnumerator OnResolveOnBoard()
    {
        yield return base.PreSuccessfulTriggerSequence();
        yield return SummonHook(BoardManager.Instance.GetAdjacent(base.Card.Slot, true), "CustomHookCardL");
        yield return SummonHook(BoardManager.Instance.GetAdjacent(base.Card.Slot, false), "CustomHookCardR");
        yield return base.LearnAbility(0.1f);
    }

    private IEnumerator SummonHook(CardSlot slot, string property)
    {
        string hook = base.Card.Info.GetExtendedProperty(property);
        // The slot is null at a board edge. A null slot, an occupied slot or an unset property
        // means no card is created on that side.
        if (slot != null && slot.Card == null && hook != null)
            yield return BoardManager.Instance.CreateCardInSlot(CardLoader.GetCardByName(hook), slot, 0.1f, true);
    }
}
