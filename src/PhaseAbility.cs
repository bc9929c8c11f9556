/*
 * On any death, sacrifice included, it creates the card named in the CustomPhaseCard extended
 * property in the dying card's slot.
 */
using System.Collections;
using DiskCardGame;
using InscryptionAPI.Card;

namespace Terrariascryption;

public class PhaseAbility : AbilityBehaviour
{
    public static Ability ability;
    public override Ability Ability => ability;

    public override bool RespondsToDie(bool wasSacrifice, PlayableCard killer) => true;

    public override IEnumerator OnDie(bool wasSacrifice, PlayableCard killer)
    {
        string nextPhase = base.Card.Info.GetExtendedProperty("CustomPhaseCard");
        // Without that property nothing happens, not even the trigger animation or the learn step.
        if (nextPhase == null)
            yield break;
        yield return base.PreSuccessfulTriggerSequence();
        yield return BoardManager.Instance.CreateCardInSlot(CardLoader.GetCardByName(nextPhase), base.Card.Slot, 0.1f, true);
        yield return base.LearnAbility(0.1f);
    }
}
