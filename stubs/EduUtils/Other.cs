// Stand-in for the maker's EduUtils library: EduUtils.Sound, EduUtils.Common, EduUtils.Data, the
// EduUtils namespace's LookAt2D and the global ReadOnlyAttribute, worked out from their callers.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ReadOnlyAttribute : Attribute { }

namespace EduUtils
{
    public static class TransformExtensions
    {
        /// <summary>Turns the transform's x axis toward the target.</summary>
        public static void LookAt2D(this Transform transform, Transform target)
        {
            Vector3 d = target.position - transform.position;
            transform.rotation = Quaternion.Euler(0, 0, (float)(Math.Atan2(d.y, d.x) * 180 / Math.PI));
        }
    }
}

namespace EduUtils.Sound
{
    public class SoundClip
    {
        public AudioClip clip;
    }

    /// <summary>Plays clips on AudioSources of one hidden object; nothing is heard.</summary>
    public class SoundManager
    {
        static SoundManager instance;
        readonly GameObject holder;
        readonly List<AudioSource> sources = new List<AudioSource>();

        SoundManager()
        {
            holder = new GameObject("[SoundManager]") { hideFlags = HideFlags.HideInHierarchy };
        }

        public static void reset()
        {
            instance?.StopAll();
            instance = null;
        }

        public static SoundManager getInstance() => instance != null && instance.holder != null ? instance : instance = new SoundManager();

        public SoundClip addSound(AudioClip clip, string group) => new SoundClip { clip = clip };

        /// <summary>Plays the clip once; the AudioSource it returns can be set to loop.</summary>
        public AudioSource Play(SoundClip clip)
        {
            var source = sources.Find(s => !s.isPlaying || !s.loop) ?? AddSource();
            source.clip = clip.clip;
            source.loop = false;
            source.Play();
            return source;
        }

        AudioSource AddSource()
        {
            var source = holder.AddComponent<AudioSource>();
            sources.Add(source);
            return source;
        }

        public void StopAll() => sources.ForEach(s => s.Stop());
    }
}

namespace EduUtils.Common
{
    public static class ArrayUtils
    {
        public static string ArrayToString<T>(T[] array) => "[" + string.Join(",", array) + "]";
    }
}

namespace EduUtils.Data
{
    [Serializable]
    public class GridRow
    {
        public GameObject[] elements;
        public GameObject this[int index] => elements[index];
    }

    /// <summary>A grid of GameObjects by row and column.</summary>
    [Serializable]
    public class GridRep
    {
        public GridRow[] grid;
        public int Length => grid.Length;
        public GridRow this[int index] => grid[index];
    }
}
