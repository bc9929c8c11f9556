/*
 * Gives a card the Acid sigil. A card with it loses 1 health at each upkeep of its own side. While
 * it is on the board, it also sheds acid particles at random intervals of 0.1 to 0.5 seconds. Init
 * loads the particle texture into the static field that ManagedFixedUpdate reads, so Init must run
 * before any card with the sigil is updated. The static ability id is set outside this class and
 * handed back through Ability.
 */
using System.Collections;
using DiskCardGame;
using UnityEngine;

namespace Terrariascryption
{
    public class AcidAbility : AbilityBehaviour
    {
        /// <summary>
        /// Seconds left until the next particle burst, kept separately for each card's behaviour.
        /// </summary>
        private float timer = 0.1f;

        public static Texture2D acidTex;

        public static Ability ability;

        public static void Init()
        {
            acidTex = Tools.LoadTexture("AcidParticle");
        }

        public override Ability Ability
        {
            get
            {
                return ability;
            }
        }

        public override bool RespondsToUpkeep(bool playerUpkeep)
        {
            // This is true only on the upkeep of the card's owner. For a player card, OpponentCard
            // is false, so on the player's upkeep (true) the result is !false.Equals(true), which
            // is true. For an opponent card on the same upkeep it is !true.Equals(true), which is
            // false.
            return !base.Card.OpponentCard.Equals(playerUpkeep);
        }

        public override void ManagedFixedUpdate()
        {
            // Particles spawn only while the card object exists, sits on the board and is alive.
            if (base.Card && base.Card.OnBoard && !base.Card.Dead)
            {
                // The timer counts down by frame time, and a burst fires on the first tick at or
                // below zero.
                if (this.timer > 0f)
                {
                    this.timer -= UnityEngine.Time.deltaTime;
                }
                else
                {
                    // The next gap is rolled before spawning, so bursts stay irregular rather than
                    // periodic.
                    this.timer = UnityEngine.Random.Range(0.1f, 0.5f);
                    Tools.SpawnParticlesOnCard(base.Card, AcidAbility.acidTex, -0.1f);
                }
            }
            // The base call keeps whatever update work the parent class does.
            base.ManagedFixedUpdate();
        }

        public override IEnumerator OnUpkeep(bool playerUpkeep)
        {
            yield return base.PreSuccessfulTriggerSequence();
            yield return new WaitForSeconds(0.55f);
            base.Card.Anim.LightNegationEffect();
            // The card takes 1 damage with no attacking card as its source.
            yield return new WaitForSeconds(0.1f); yield return base.Card.TakeDamage(1,null);
            yield return base.LearnAbility(0f);
            yield break;
        }
    }
}
