// Stand-in for the Unity engine: the built-in components that the scripts use, doing their work plainly.
using System.Collections.Generic;

namespace UnityEngine
{
    // No controller asset exists: parameters are kept, and a state is entered only by Play.
    public class Animator : Component
    {
        Dictionary<string, int> parameters;
        string state;

        public void SetInteger(string name, int value) => (parameters ??= new Dictionary<string, int>())[name] = value;

        // A trigger's value counts how often it was set.
        public void SetTrigger(string name) => SetInteger(name, GetInteger(name) + 1);

        public int GetInteger(string name) => parameters != null && parameters.TryGetValue(name, out int v) ? v : 0;

        public void Play(string stateName) => state = stateName;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public bool IsName(string name) => name == state;
    }

    public class SpriteRenderer : Component
    {
    }

    // Moves its transform and stops it on the ground at y = 0.
    public class CharacterController : Component
    {
        public bool isGrounded { get; private set; }

        public void Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            isGrounded = p.y <= 0;
            if (isGrounded)
                p.y = 0;
            transform.position = p;
        }
    }

    public class CircleCollider2D : Component
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }
}
