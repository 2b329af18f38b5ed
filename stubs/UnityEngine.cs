// Stand-in for the Unity engine.
using System.Reflection;
namespace UnityEngine
{
	public class MonoBehaviour
	{
		public MonoBehaviour() { GetType().GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null); }
	}
	public struct LayerMask
	{
		/// <summary>
		/// Fixed list here; Unity reads layer names from project settings.
		/// </summary>
		private static readonly string[] layers = { "Default", "Bullet", "DynamicOcclusion", "VisibilityObstructor" };
		public static int GetMask(params string[] layerNames) { int mask = 0; foreach (var layerName in layerNames) { var layer = System.Array.IndexOf(layers, layerName); if (layer >= 0) mask |= 1 << layer; } return mask; }
	}
}
