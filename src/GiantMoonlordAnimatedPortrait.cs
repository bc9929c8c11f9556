/*
 * Giant-card animated portrait that lets the base class add its live stats layer, then moves where
 * the card's ability icons are drawn.
 */
using DiskCardGame;
using UnityEngine;

namespace Terrariascryption;

public class GiantMoonlordAnimatedPortrait : GiantAnimatedPortrait
{
	public override RenderLiveStatsLayer AddStatsLayerComponent(GameObject statsLayerObj)
	{
		RenderLiveStatsLayer result = base.AddStatsLayerComponent(statsLayerObj);
		// Runs after the base call so this offset is set once the stats layer exists, and the
		// layer is still returned unchanged.
		base.Card.RenderInfo.defaultAbilitiesOffset = new Vector3(-0.125f, -0.034f);
		return result;
	}
}
