// Stand-in for the Unity engine's (UnityEngine, UnityEngine.UI) art and renderer types: sprites and
// textures are named placeholders (missing art is blank), LineRenderer keeps its vertices, colliders
// can be switched off, and UI.Text holds its text.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object { }

	public class Texture : Object { }

	public class LineRenderer : Behaviour
	{
		internal List<Vector3> positions = new List<Vector3>();

		public int sortingOrder { get; set; }

		public void SetVertexCount(int count)
		{
			positions = new List<Vector3>(new Vector3[count]);
		}

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }

		public Vector3 GetPosition(int index) { return positions[index]; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider { }
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
	}

	public class Selectable : MonoBehaviour { }
}
