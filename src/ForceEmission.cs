/*
 * Card appearance behaviour that switches on forced emissive rendering for the card's portrait.
 */
using DiskCardGame;

namespace Terrariascryption
{
    public class ForceEmission : CardAppearanceBehaviour
	{
        public override void ApplyAppearance() {
            base.Card.RenderInfo.forceEmissivePortrait = true;
        }
	}
}
