// Stand-in for the Unity engine, which is not here: the built-in components the game's scripts
// use, written for this project. They hold what they are given; nothing is drawn, played or
// simulated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    /// <summary>Keeps its body type and adds each force to its velocity; nothing moves bodies.</summary>
    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public Vector2 velocity;

        public void AddForce(Vector2 force) { velocity += force; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        // Half the box, with the object's scale.
        internal Vector3 Extent => new Vector3(Mathf.Abs(size.x * transform.localScale.x) / 2, Mathf.Abs(size.y * transform.localScale.y) / 2);
    }

    public class Collision2D
    {
        public Collider2D collider;
        public Transform transform => collider.transform;
        public GameObject gameObject => collider.gameObject;
    }

    /// <summary>Keeps int and bool parameters and the state name given to Play; plays no clips.</summary>
    public class Animator : Behaviour
    {
        private Dictionary<string, int> ints = new Dictionary<string, int>();
        private Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public string playedState;

        public int GetInteger(string name) => ints.TryGetValue(name, out int v) ? v : 0;
        public void SetInteger(string name, int value) { ints[name] = value; }
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public void SetBool(string name, bool value) { bools[name] = value; }
        public void Play(string stateName) { playedState = stateName; }

        internal override Component Copy()
        {
            var copy = (Animator)base.Copy();
            copy.ints = new Dictionary<string, int>(ints);
            copy.bools = new Dictionary<string, bool>(bools);
            return copy;
        }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying;

        public bool Play() => isPlaying = true;
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;

        public void Play() { isPlaying = true; }
    }

    public class Renderer : Component
    {
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    /// <summary>Its bounds are the sprite's size, 1×1 unless the host sets another, times the scale.</summary>
    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public bool flipX;
        public Sprite sprite;
        public Vector2 size = Vector2.one;

        public override Bounds bounds => new Bounds(transform.position,
            new Vector3(Mathf.Abs(size.x * transform.localScale.x), Mathf.Abs(size.y * transform.localScale.y), 0));
    }

    public class RectTransform : Component
    {
        public Rect rect;
    }

    /// <summary>An orthographic camera: the viewport maps onto its view at the given depth.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main =>
            GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float height = 2 * orthographicSize, width = height * Screen.width / Screen.height;
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x - 0.5f) * width, p.y + (position.y - 0.5f) * height, p.z + position.z);
        }
    }
}
