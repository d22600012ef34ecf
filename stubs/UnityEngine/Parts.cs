// Part of the plain stand-in for the Unity 3 engine: the state-only parts (GUI, camera, audio,
// animation, renderer) and box-collider physics. Nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material material;
        public bool enabled = true;
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

        public bool HitTest(Vector3 screenPosition)
        {
            // Only pixelInset is tested, read as screen pixels. Unity also places the texture by
            // its transform's position in the viewport.
            return pixelInset.Contains(screenPosition);
        }
    }

    public class GUIText : Behaviour
    {
        public string text = "";
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType(typeof(Camera)))
                {
                    if (c.enabled && c.tag == "MainCamera")
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        public static Camera mainCamera
        {
            get { return main; }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // The mapping is always orthographic, built from orthographicSize, and fieldOfView is
            // never used; ScreenPointToRay inherits this. A perspective Unity camera projects
            // through its field of view instead.
            float halfWidth = orthographicSize * Screen.width / Screen.height;
            Vector3 local = new Vector3((position.x / Screen.width * 2 - 1) * halfWidth, (position.y / Screen.height * 2 - 1) * orthographicSize, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float halfWidth = orthographicSize * Screen.width / Screen.height;
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((local.x / halfWidth + 1) / 2 * Screen.width, (local.y / orthographicSize + 1) / 2 * Screen.height, local.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), transform.rotation * Vector3.forward);
        }
    }

    public class AudioClip : Object
    {
        float clipLength;

        public AudioClip(string name, float length)
        {
            this.name = name;
            clipLength = length;
        }

        public float length
        {
            get { return clipLength; }
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool isPlaying;

        public void Play()
        {
            // isPlaying stays true until Stop is called, even after a clip that does not loop has
            // run its full length, unlike Unity.
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class AudioListener : Behaviour
    {
    }

    public class AnimationState
    {
        public float length;
        public WrapMode wrapMode;
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string current;
        float startTime;

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                states.TryGetValue(name, out state);
                return state;
            }
        }

        public void AddClip(string name, float length)
        {
            states[name] = new AnimationState { length = length };
        }

        public bool Play(string name)
        {
            if (!states.ContainsKey(name))
            {
                Debug.Log("The animation state " + name + " could not be played because it couldn't be found!");
                return false;
            }
            current = name;
            startTime = Time.time;
            return true;
        }

        public void Stop()
        {
            current = null;
        }

        public bool IsPlaying(string name)
        {
            return current == name && current != null
                && (states[name].wrapMode == WrapMode.Loop || Time.time - startTime < states[name].length);
        }

        internal override Component Copy()
        {
            Animation copy = (Animation)base.Copy();
            copy.states = new Dictionary<string, AnimationState>();
            foreach (KeyValuePair<string, AnimationState> state in states)
            {
                copy.states[state.Key] = new AnimationState { length = state.Value.length, wrapMode = state.Value.wrapMode };
            }
            return copy;
        }
    }

    public class Collider : Component
    {
        // Half the box's size on one axis, and its centre there.
        float Extent(int axis)
        {
            // Every collider is treated as an axis-aligned box the size of the transform's lossy
            // scale. Rotation is ignored, and there is no size or centre setting as on Unity's
            // colliders.
            return Mathf.Abs(Axis(transform.lossyScale, axis)) / 2;
        }

        float Centre(int axis)
        {
            return Axis(transform.position, axis);
        }

        internal bool Overlaps(Collider other)
        {
            for (int axis = 0; axis < 3; axis++)
            {
                if (Mathf.Abs(Centre(axis) - other.Centre(axis)) > Extent(axis) + other.Extent(axis))
                {
                    return false;
                }
            }
            return true;
        }

        // The distance along the ray to the box, or -1 for a miss or a ray that starts inside it.
        internal float Cast(Vector3 origin, Vector3 direction)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                float o = Axis(origin, axis), d = Axis(direction, axis);
                float low = Centre(axis) - Extent(axis), high = Centre(axis) + Extent(axis);
                if (Mathf.Abs(d) < 1e-8f)
                {
                    if (o < low || o > high)
                    {
                        return -1;
                    }
                    continue;
                }
                float t1 = (low - o) / d, t2 = (high - o) / d;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near >= 0 && near <= far ? near : -1;
        }

        static float Axis(Vector3 v, int axis)
        {
            return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
        }
    }

    public class BoxCollider : Collider
    {
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            RaycastHit[] hits = RaycastAll(ray.origin, ray.direction, float.PositiveInfinity);
            hit = hits.Length > 0 ? hits[0] : new RaycastHit();
            return hits.Length > 0;
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            direction = direction.normalized;
            foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
            {
                float along = c.Cast(origin, direction);
                if (along >= 0 && along <= distance)
                {
                    hits.Add(new RaycastHit { collider = c, distance = along, point = origin + direction * along });
                }
            }
            // Hits are sorted nearest first, whereas Unity gives no such order for RaycastAll.
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }
    }
}
