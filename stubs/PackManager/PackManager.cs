// Small working replacement for the pack manager (Infiniscryption.PackManagement): one pack per card prefix.
using System.Collections.Generic;
using UnityEngine;

namespace Infiniscryption.PackManagement
{
	public class PackInfo
	{
		public enum PackMetacategory { LeshyPack, P03Pack, GrimoraPack, MagnificusPack }

		public string ModPrefix { get; }
		public string Title { get; set; }
		public string Description { get; set; }
		public Texture2D PackArt { get; private set; }
		public List<PackMetacategory> ValidFor { get; } = new List<PackMetacategory>();

		public PackInfo(string modPrefix) => ModPrefix = modPrefix;

		public void SetTexture(Texture2D texture) => PackArt = texture;
	}

	public static class PackManager
	{
		static readonly Dictionary<string, PackInfo> packs = new Dictionary<string, PackInfo>();

		public static List<PackInfo> AllPacks => new List<PackInfo>(packs.Values);

		/// <summary>The one pack of a card prefix, made on the first call.</summary>
		public static PackInfo GetPackInfo(string modPrefix)
		{
			if (!packs.TryGetValue(modPrefix, out PackInfo pack))
				packs[modPrefix] = pack = new PackInfo(modPrefix);
			return pack;
		}
	}
}
