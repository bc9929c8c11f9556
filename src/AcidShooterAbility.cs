/*
 * Gives a card the sigil that spreads acid. When a card with this sigil deals damage to a living
 * target, the target gets the Acid sigil as a temporary modification. Targets with the Evolve
 * trait, targets that already have Acid and targets that have ProtectAcid are left alone.
 */
using System.Collections;
using DiskCardGame;
using UnityEngine;

namespace Terrariascryption
{
    public class AcidShooterAbility : AbilityBehaviour
    {
        public static Ability ability;

        public override Ability Ability
        {
            get
            {
                return ability;
            }
        }

        public override bool RespondsToDealDamage(int amount, PlayableCard target)
        {
            // A target that is already dead never triggers the acid spread.
            if (target.Dead)
            {
                return false;
            }
            // The card must still hold this sigil when it deals the damage.
            return base.Card.HasAbility(ability);
        }

        public override IEnumerator OnDealDamage(int amount, PlayableCard target)
        {
            if (target != null && target.LacksTrait(Trait.Evolve) &&
                        target.LacksAbility(AcidAbility.ability) &&
                        target.LacksAbility(ProtectAcid.ability))
            {
                // The third argument locks the board view during the sequence; the unlock at the
                // end of this block releases it.
                Singleton<ViewManager>.Instance.SwitchToView(View.Board, false, true);
                yield return new WaitForSeconds(0.1f);
                base.Card.Anim.LightNegationEffect();
                yield return base.PreSuccessfulTriggerSequence();
                CardModificationInfo cardModificationInfo = new CardModificationInfo(AcidAbility.ability);
                // The sigil is attached as a temporary mod on the target card, not written into
                // its card info.
                target.AddTemporaryMod(cardModificationInfo);
                target.Anim.PlayTransformAnimation();
                yield return new WaitForSeconds(0.1f);
                yield return base.LearnAbility(0.1f);
                Singleton<ViewManager>.Instance.Controller.LockState = ViewLockState.Unlocked;
            }
            yield break;
        }

    }
}
