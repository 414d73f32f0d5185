// Stand-in for Unity's renderers, materials and 3D text (engine host): state only, nothing is drawn.
namespace UnityEngine
{
	public class Material
	{
		public Color color = Color.white;
		internal Renderer r;
	}

	public class Renderer : Component
	{
		Material m;

		// each renderer gets a material of its own on first use (a clone starts from a copy of its original's)
		public Material material => m?.r == this ? m : m = new Material { color = m?.color ?? Color.white, r = this };
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class TextMesh : Component
	{
		public string text;
		public Color color = Color.white;
	}
}
