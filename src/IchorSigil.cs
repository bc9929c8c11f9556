/*
 * Gives a card the Ichor sigil's visuals: while the card is alive on the board, it spawns the
 * ichor particle texture at random short intervals. The static Init must load that shared texture
 * before any instance spawns particles.
 */
using DiskCardGame;
using UnityEngine;

namespace Terrariascryption
{
    public class IchorSigil : AbilityBehaviour
    {
        public static Texture2D ichorTex;

        public static Ability ability;
        private float timer = 0.1f;

        public static void Init()
        {
            ichorTex = Tools.LoadTexture("IchorParticle");
        }

        public override Ability Ability
        {
            get
            {
                return ability;
            }
        }

        /// <summary>
        /// For a player card (OpponentCard false) on the player's upkeep (true), the result is
        /// !false, which is true. An opponent card on that same upkeep gives false.
        /// </summary>
        public override bool RespondsToUpkeep(bool playerUpkeep)
        {
            // This matches on the owner's upkeep in the same way as AcidAbility.
            return !base.Card.OpponentCard.Equals(playerUpkeep);
        }

        public override void ManagedFixedUpdate()
        {
            if (base.Card && base.Card.OnBoard && !base.Card.Dead)
            {
                if (this.timer > 0f)
                {
                    // Example: with the timer at 0.5 and a deltaTime of 0.25, two updates bring it
                    // to 0. The third update spawns a particle and picks a new wait between 0.1
                    // and 0.5.
                    this.timer -= UnityEngine.Time.deltaTime;
                }
                else
                {
                    this.timer = UnityEngine.Random.Range(0.1f, 0.5f);
                    Tools.SpawnParticlesOnCard(base.Card, IchorSigil.ichorTex, -0.1f);
                }
            }
            base.ManagedFixedUpdate();
        }
    }
}
