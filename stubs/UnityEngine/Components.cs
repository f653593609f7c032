// A stand-in for the Unity engine: the components that the scripts use. It draws nothing and
// simulates no physics: a Rigidbody2D holds what the scripts set, and the host delivers contacts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public bool isKinematic;
        public bool simulated = true;
    }

    public class Collider2D : Behaviour
    {
    }

    // Centred on its transform; the one collider shape a scene uses.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public Collision2D(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }

        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics2D
    {
        // The first enabled box on an active object of a layer in the mask that meets the circle.
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (var gameObject in Engine.objects.Where(g => g.activeSelf && (layerMask & (1 << g.layer)) != 0))
            {
                Vector3 centre = gameObject.transform.position;
                foreach (var box in gameObject.components.OfType<BoxCollider2D>().Where(box => box.enabled))
                {
                    float dx = Math.Max(Math.Abs(point.x - centre.x) - box.size.x / 2, 0);
                    float dy = Math.Max(Math.Abs(point.y - centre.y) - box.size.y / 2, 0);
                    if (dx * dx + dy * dy <= radius * radius)
                    {
                        return box;
                    }
                }
            }
            return null;
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
        public void SetInteger(string name, int value) => integers[name] = value;
        public int GetInteger(string name) => integers.GetValueOrDefault(name);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Vector2 GetTextureOffset(string name) => offsets.GetValueOrDefault(name);
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        // The enabled camera tagged MainCamera.
        public static Camera main => Engine.objects.Where(g => g.activeSelf && g.tag == "MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(camera => camera && camera.enabled);

        // For an orthographic camera: the screen's height spans twice orthographicSize.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2 * orthographicSize / Screen.height;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - Screen.width / 2f) * unitsPerPixel, centre.y + (position.y - Screen.height / 2f) * unitsPerPixel, centre.z + position.z);
        }
    }

    public static class Screen
    {
        // Set by the host.
        public static int width = 1920;
        public static int height = 1080;
    }
}
