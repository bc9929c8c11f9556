/*
 * When the sigil's card damages a target that is still alive, the target gets a temporary mod
 * adding the Ichor sigil, with a short board-view animation around it. Targets that evolve, or
 * that already carry Ichor or ProtectIchor, are left unchanged.
 */
using System.Collections;
using DiskCardGame;
using UnityEngine;

namespace Terrariascryption
{
    public class IchorShooterAbility : AbilityBehaviour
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
            // A target killed by the hit is skipped, so no mod is ever added to a dead card.
            if (target.Dead)
            {
                return false;
            }
            // Also requires the attacking card to still hold this ability at the moment the damage
            // is dealt.
            return base.Card.HasAbility(ability);
        }

        public override IEnumerator OnDealDamage(int amount, PlayableCard target)
        {
            // Evolving cards are excluded, and so are cards that already have Ichor or carry
            // ProtectIchor.
            if (target != null && target.LacksTrait(Trait.Evolve) &&
                        target.LacksAbility(IchorSigil.ability) &&
                        target.LacksAbility(ProtectIchor.ability))
            {
                Singleton<ViewManager>.Instance.SwitchToView(View.Board, false, true);
                yield return new WaitForSeconds(0.1f);
                base.Card.Anim.LightNegationEffect();
                yield return base.PreSuccessfulTriggerSequence();
                // The mod goes onto the played card as a temporary mod rather than being written
                // into its CardInfo.
                CardModificationInfo cardModificationInfo = new CardModificationInfo(IchorSigil.ability);
                target.AddTemporaryMod(cardModificationInfo);
                target.Anim.PlayTransformAnimation();
                yield return new WaitForSeconds(0.1f);
                yield return base.LearnAbility(0.1f);
                // The view lock is set back to Unlocked only inside this branch, after the learn
                // step has finished.
                Singleton<ViewManager>.Instance.Controller.LockState = ViewLockState.Unlocked;
            }
            yield break;
        }
    }
}
