// Stand-in for the Unity engine, not available here: a MonoBehaviour is sent Awake when created.
using System.Reflection;
namespace UnityEngine
{
	public class MonoBehaviour
	{
		public MonoBehaviour() { GetType().GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null); }
	}
}
