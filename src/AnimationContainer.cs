/*
 * Keeps a serialized array of animation records, each keyed by an animation name plus a scene
 * directory and carrying its textures and events, and answers lookups against it. Every lookup,
 * add and remove matches on both strings together, so one name/scene pair stands for one entry.
 * AddAnimation and RemoveAnimation build a new array of the new length and swap it in. The static
 * Instance property finds the component in the scene. The remaining helpers search the events and
 * frames inside one record by name.
 */
using System;
using UnityEngine;

#region Classes

[AddComponentMenu("Animation2D/AnimationContainer")]
public class AnimationContainer : MonoBehaviour
{
    /// <summary>
    /// Equals and GetHashCode use only the name and the scene directory, so two records with
    /// different textures or events still count as the same animation.
    /// </summary>
    [Serializable]
    public class Animation2DEventFrameInfo
    {
        public String AnimationName;
        public String SceneDirectory;

        public Texture[] Textures;
        public Animation2D.AnimationEvent[] Events;
        public Animation2DEventFrameInfo()
        {
                
        }

        public Animation2DEventFrameInfo(string annName, string scene)
        {
            AnimationName = annName;
            SceneDirectory = scene;
        }

        /// <summary>
        /// Clone is shallow: the new arrays are separate, but they hold the same Texture and
        /// AnimationEvent references as src. Both arrays of src must be non-null, since Clone is
        /// called on each.
        /// </summary>
        public Animation2DEventFrameInfo(Animation2DEventFrameInfo src)
        {
            AnimationName = src.AnimationName;
            SceneDirectory = src.SceneDirectory;
            Textures = src.Textures.Clone() as Texture[];
            Events = src.Events.Clone() as Animation2D.AnimationEvent[];
        }

        public override bool Equals(object obj)
        {
            Animation2DEventFrameInfo res = obj as Animation2DEventFrameInfo;
            if (res == null)
                return false;

            return res.AnimationName == AnimationName &&
                res.SceneDirectory == SceneDirectory;
        }

        public override int GetHashCode()
        {
            // The hash concatenates the two keys, so ("ab","c") and ("a","bc") hash alike; Equals
            // still tells them apart.
            return (AnimationName + SceneDirectory).GetHashCode();
        }
    }

    #endregion

    #region Members

    private static AnimationContainer instance = null;    
    public Animation2DEventFrameInfo[] Animations;

    #endregion

    #region Methods

    public static AnimationContainer Instance
    {
        get
        {            
            // Outside the editor the found component is cached. In the editor FindObjectOfType
            // runs on every access. When no component exists, the message is logged and null is
            // returned.
            if (instance == null || Application.isEditor)
            {
                instance = FindObjectOfType(typeof(AnimationContainer)) as AnimationContainer;

                if (instance == null)
                {
                    Debug.Log("[AnimationContainer] Cannot find script");    
                }
            }

            return instance;
        }
    }

    /// <summary>
    /// Returns a reference of the desired animation
    /// </summary>
    public Animation2DEventFrameInfo FindAnimation(string animationName, string sceneDirectory)
    {
        // Linear scan that returns the first record matching both keys. Animations must be
        // non-null.
        for (int n = 0; n < Animations.Length; n++)
        {
            if (Animations[n].AnimationName == animationName &&
                Animations[n].SceneDirectory == sceneDirectory)
            {
                return Animations[n];                
            }
        }

        return null;
    }

    /// <summary>
    /// On a miss both ref arguments are left as the caller passed them and false is returned.
    /// </summary>
    public bool FindAnimation(string animationName, string sceneDirectory, ref Animation2D.AnimationEvent[] evt, ref Texture[] texs)
    {
        Animation2DEventFrameInfo animInfo = FindAnimation(animationName, sceneDirectory);
        if (animInfo != null)
        {
            evt = animInfo.Events;
            texs = animInfo.Textures;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Records and events stay in place; only each texture array is replaced with an empty one.
    /// </summary>
    public void ClearSerializedAnimations()
    {
        for (int n = 0; n < Animations.Length; n++)
        {
            Animations[n].Textures = new Texture[0];
        }               
    }

    public void AddAnimation(Animation2DEventFrameInfo animInfo)
    {                
        // A record with the same name and scene as an existing one is silently ignored.
        if (HasAnimation(animInfo))
            return;

        // Grows by one, e.g. 3 records become a new array of 4 with animInfo at index 3.
        Animation2DEventFrameInfo[] newAnimations = new Animation2DEventFrameInfo[Animations.Length + 1];
        Animations.CopyTo(newAnimations, 0);
        newAnimations[Animations.Length] = animInfo;

        Animations = newAnimations;
    }

    public bool HasAnimation(Animation2DEventFrameInfo info)
    {
        return HasAnimation(info.AnimationName, info.SceneDirectory);
    }

    public bool HasAnimation(string animationName, string sceneDirectory)
    {
        return (FindAnimation(animationName, sceneDirectory) != null);
    }

    public void RemoveAnimation(string animationName, string sceneDirectory)
    {
        Animation2DEventFrameInfo info = FindAnimation(animationName, sceneDirectory);
        if (info != null)
        {
            // Example: 4 records with the match at index 2. The first copy moves indices 0–1, then
            // remainingElements = 4-2-1 = 1 moves index 3 into slot 2. A match at index 0 skips
            // the first copy, and a match at the last index skips the second.
            Animation2DEventFrameInfo[] newAnimations = new Animation2DEventFrameInfo[Animations.Length - 1];
            
            // IndexOf compares with the overridden Equals, so it finds the first entry with this
            // name and scene, which is the entry FindAnimation returned.
            int indexInArray = Array.IndexOf(Animations, info);
            if (indexInArray > 0)
            {
                Array.Copy(Animations, newAnimations, indexInArray);
            }

            if (indexInArray < Animations.Length - 1)
            {
                int remainingElements = Animations.Length - indexInArray - 1;                
                Array.Copy(Animations, indexInArray + 1, newAnimations, indexInArray, remainingElements);
            }
            
            Animations = newAnimations;
        }               
    }

    public void RemoveAnimation(Animation2DEventFrameInfo info)
    {
        RemoveAnimation(info.AnimationName, info.SceneDirectory);
    }

    public void RemoveAll()
    {
        Animations = new Animation2DEventFrameInfo[0];        
    }

    public Animation2DEventFrameInfo CloneAnimation(Animation2DEventFrameInfo animInfo, string newName)
    {
        // The copy keeps the source's scene directory and is not added to Animations; call
        // AddAnimation to store it.
        Animation2DEventFrameInfo newinfo = new Animation2DEventFrameInfo(animInfo);
        newinfo.AnimationName = newName;
        return newinfo;
    }

    public Animation2DEventFrameInfo FindAnimationInfo(Animation2D anim)
    {
        if(anim == null)
            return null;

        return FindAnimation(anim.AnimationName, anim.SceneDirectory);
    }

    public Animation2D.AnimationEvent FindAnimationEvent(Animation2DEventFrameInfo info, string eventName)
    {
        Animation2D.AnimationEvent evt = null;
        // The loop runs to the end, so if several events share the name, the last one wins. It
        // returns null when none match. Every event's Name must be non-null.
        for (int i = 0; i < info.Events.Length; i++)
        {            
            if (info.Events[i].Name.Equals(eventName))
            {
                evt = info.Events[i];
            }
        }

        return evt;
    }

    public Animation2D.Frame FindFrame(Animation2D.AnimationEvent evt, string name)
    {
        if (evt == null)
            return null;

        for (int i = 0; i < evt.Frames.Length; i++)
        {            
            if (evt.Frames[i].Name == name)
            {
                return evt.Frames[i];
            }
        }

        return null;
    }

    public Animation2D.Frame FindFrameFromEvents(Animation2DEventFrameInfo info, string frameName)
    {      
        // Events are searched in array order, and the first event holding a frame with that name
        // supplies the result.
        for (int i = 0; i < info.Events.Length; i++)
        {
            Animation2D.Frame frame = FindFrame(info.Events[i], frameName);
            if (frame != null)
                return frame;            
        }

        return null;
    }

    void Start()
    {
    }

    #endregion
}
