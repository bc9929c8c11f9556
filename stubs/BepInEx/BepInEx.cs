// Stand-in for the BepInEx loader: the plug-in base class, plug-in attributes, the logger and the chainloader's list of loaded plug-ins.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BepInEx
{
	[AttributeUsage(AttributeTargets.Class)]
	public class BepInPlugin : Attribute
	{
		public string GUID { get; }
		public string Name { get; }
		public string Version { get; }
		public BepInPlugin(string GUID, string Name, string Version)
		{
			this.GUID = GUID;
			this.Name = Name;
			this.Version = Version;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class BepInDependency : Attribute
	{
		public enum DependencyFlags { HardDependency = 1, SoftDependency = 2 }

		public string DependencyGUID { get; }
		public DependencyFlags Flags { get; }
		public BepInDependency(string DependencyGUID, DependencyFlags Flags = DependencyFlags.HardDependency)
		{
			this.DependencyGUID = DependencyGUID;
			this.Flags = Flags;
		}
	}

	public class PluginInfo
	{
		public BepInPlugin Metadata { get; set; }
	}

	public abstract class BaseUnityPlugin : MonoBehaviour
	{
		protected BaseUnityPlugin()
		{
			var metadata = (BepInPlugin)Attribute.GetCustomAttribute(GetType(), typeof(BepInPlugin));
			// With no BepInPlugin attribute this stub names the log after the type, while BepInEx
			// refuses to create the plug-in and throws.
			Logger = new Logging.ManualLogSource(metadata?.Name ?? GetType().Name);
		}

		public Logging.ManualLogSource Logger { get; }
	}
}

namespace BepInEx.Logging
{
	public class ManualLogSource
	{
		public string SourceName { get; }
		public ManualLogSource(string sourceName) => SourceName = sourceName;
		public void LogInfo(object data) => Console.WriteLine($"[Info   :{SourceName}] {data}");
		public void LogError(object data) => Console.WriteLine($"[Error  :{SourceName}] {data}");
	}
}

namespace BepInEx.Bootstrap
{
	public static class Chainloader
	{
		/// <summary>
		/// Starts empty here, while BepInEx fills it as plug-ins load.
		/// </summary>
		public static Dictionary<string, PluginInfo> PluginInfos { get; } = new Dictionary<string, PluginInfo>();
	}
}
