// Stand-in for Unity's built-in components and assets: physics as state (Rigidbody, which the
// frame loop moves by its velocity, colliders, WheelCollider with the rpm, slip and ground contact
// that the host sets), Camera, Light, Renderer, Material, textures, AudioSource, ParticleSystem,
// TextMesh. No force or collision is simulated, and nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 centerOfMass;
		public float maxAngularVelocity = 7;
		public void AddRelativeTorque(Vector3 torque) { }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct WheelFrictionCurve
	{
		public float asymptoteValue, stiffness;
	}

	public struct WheelHit
	{
		public float sidewaysSlip;
	}

	public class WheelCollider : Collider
	{
		public float motorTorque, brakeTorque, steerAngle;
		public float radius = 0.35f, suspensionDistance = 0.3f;
		public Vector3 center;
		public WheelFrictionCurve sidewaysFriction = new WheelFrictionCurve { stiffness = 1, asymptoteValue = 0.75f };
		/// <summary>Set by the host: what no physics engine computes here.</summary>
		public float rpm, slip;
		public bool grounded = true;
		public bool GetGroundHit(out WheelHit hit)
		{
			hit = grounded ? new WheelHit { sidewaysSlip = slip } : default(WheelHit);
			return grounded;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public int cullingMask = -1;
		/// <summary>A screen point is the same x and y in the world, looking along +z.</summary>
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(new Vector3(p.x, p.y, transform.position.z), Vector3.forward); }
		public Vector3 ScreenToWorldPoint(Vector3 p) { return new Vector3(p.x, p.y, transform.position.z + p.z); }
	}

	public enum LightShadows { None, Hard, Soft }
	public class Light : Behaviour { public LightShadows shadows; }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}
	public class MeshRenderer : Renderer { }

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Vector2 mainTextureOffset;
		public Material(string name) { this.name = name; }
		public Color color { get { return colors.TryGetValue("_Color", out Color c) ? c : Color.white; } set { SetColor("_Color", value); } }
		public void SetColor(string property, Color value) { colors[property] = value; }
		/// <summary>Nothing is drawn, so no float property is kept.</summary>
		public void SetFloat(string property, float value) { }
	}

	public class Texture : Object { }
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}
}
