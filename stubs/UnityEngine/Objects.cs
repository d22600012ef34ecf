// Part of the plain stand-in for the Unity 3 engine: the object model (Object, GameObject,
// Component, Behaviour, MonoBehaviour, Transform) with Unity 3's own active flags.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return obj != null;
        }

        public override bool Equals(object other)
        {
            // Equality here is by reference alone, so Equals does not treat a destroyed object as
            // null. Unity's Equals, like ==, does.
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            // This uses the short type name, as in "Cube (GameObject)". Unity prints the full
            // name, as in "Cube (UnityEngine.GameObject)".
            return name + " (" + GetType().Name + ")";
        }

        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                Engine.Destroy(obj);
            }
        }

        internal virtual void DestroyNow()
        {
            destroyed = true;
        }

        public static Object Instantiate(Object original)
        {
            List<Component> made = new List<Component>();
            // Only a GameObject can be cloned here, because any other Object fails this cast.
            // Unity also clones a component, copying its whole GameObject, and returns the copied
            // component.
            GameObject copy = ((GameObject)original).Copy(null, made);
            copy.name = original.name + "(Clone)";
            foreach (Component c in made)
            {
                Engine.Added(c);
            }
            return copy;
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] found = FindObjectsOfType(type);
            return found.Length > 0 ? found[0] : null;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in Engine.objects)
            {
                if (go.active)
                {
                    foreach (Component c in go.components)
                    {
                        // Only components are searched, so asking for GameObject or another
                        // non-component type gives an empty array, unlike Unity.
                        if (type.IsInstanceOfType(c))
                        {
                            found.Add(c);
                        }
                    }
                }
            }
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        /// <summary>
        /// This is a plain field, so setting it only flips the flag. Unity sends OnEnable or
        /// OnDisable messages when it changes.
        /// </summary>
        public bool active = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return (Transform)components[0]; } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public static GameObject Find(string name)
        {
            // Names are compared whole. A path such as "Parent/Child", which Unity's Find follows
            // down the hierarchy, matches nothing here.
            return Engine.objects.Find(go => go.active && go.name == name);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.owner = this;
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.Find(c => type.IsInstanceOfType(c) && !c.destroyed);
        }

        public void SetActiveRecursively(bool state)
        {
            active = state;
            foreach (Transform child in transform.children)
            {
                child.gameObject.SetActiveRecursively(state);
            }
        }

        // Takes the object and its children out of the scene, as a loaded asset (a prefab).
        internal void MakeAsset()
        {
            Engine.objects.Remove(this);
            foreach (Transform child in transform.children)
            {
                child.gameObject.MakeAsset();
            }
        }

        internal GameObject Copy(Transform parent, List<Component> made)
        {
            GameObject copy = new GameObject(name);
            copy.tag = tag;
            copy.layer = layer;
            copy.active = active;
            Transform t = copy.transform;
            t.localPosition = transform.localPosition;
            t.localRotation = transform.localRotation;
            t.localScale = transform.localScale;
            t.Attach(parent);
            foreach (Component c in components)
            {
                if (!(c is Transform))
                {
                    // Each component is a shallow copy, so its fields still point at the
                    // original's objects. Unity remaps references within the cloned hierarchy to
                    // the clones.
                    Component k = c.Copy();
                    k.owner = copy;
                    copy.components.Add(k);
                    made.Add(k);
                }
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(t, made);
            }
            return copy;
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            foreach (Component c in components)
            {
                c.destroyed = true;
            }
        }

        internal override void DestroyNow()
        {
            transform.Attach(null);
            Destroyed();
        }

        void Destroyed()
        {
            MarkDestroyed();
            Engine.objects.Remove(this);
            foreach (Transform child in transform.children)
            {
                child.gameObject.Destroyed();
            }
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public GUITexture guiTexture { get { return owner.guiTexture; } }
        public GUIText guiText { get { return owner.guiText; } }
        public Renderer renderer { get { return owner.renderer; } }
        public Camera camera { get { return owner.camera; } }
        public Animation animation { get { return owner.animation; } }
        public AudioSource audio { get { return owner.audio; } }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public string tag
        {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return owner.GetComponent(type);
        }

        internal virtual Component Copy()
        {
            return (Component)MemberwiseClone();
        }

        internal override void DestroyNow()
        {
            destroyed = true;
            owner.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Engine.StartRoutine(this, routine, null);
            return new Coroutine();
        }

        public Coroutine StartCoroutine(string methodName)
        {
            Engine.StartRoutine(this, (IEnumerator)Engine.Method(GetType(), methodName, 0).Invoke(this, null), methodName);
            return new Coroutine();
        }

        public void StopCoroutine(string methodName)
        {
            Engine.StopRoutines(this, methodName);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.StartRoutine(this, Later(methodName, time), "Invoke " + methodName);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.StopRoutines(this, "Invoke " + methodName);
        }

        IEnumerator Later(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Send(this, methodName);
        }

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.started = false;
            return copy;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    /// <summary>
    /// Unlike Unity's Transform, this class is not enumerable, so code that uses foreach over a
    /// transform to visit its children does not compile against it.
    /// </summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 keptPosition = position;
                Quaternion keptRotation = rotation;
                // Only world position and rotation are restored, and localScale is left unchanged.
                // Under a scaled parent the world scale therefore changes, whereas Unity keeps it
                // as far as it can.
                Attach(value);
                position = keptPosition;
                rotation = keptRotation;
            }
        }

        internal void Attach(Transform newParent)
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            return position + rotation * Vector3.Scale(lossyScale, point);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 scale = lossyScale;
            Vector3 p = Quaternion.Inverse(rotation) * (point - position);
            return new Vector3(Divide(p.x, scale.x), Divide(p.y, scale.y), Divide(p.z, scale.z));
        }

        static float Divide(float a, float b)
        {
            return b == 0 ? 0 : a / b;
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position);
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 forward = worldPosition - position;
            if (forward != Vector3.zero)
            {
                rotation = Quaternion.LookRotation(forward);
            }
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        public Transform FindChild(string name)
        {
            return children.Find(child => child.name == name);
        }
    }
}
