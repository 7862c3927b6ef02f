// Stand-in for Unity's TextMesh (3D text in the world), the member the scripts use.
namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text = "";
	}
}
