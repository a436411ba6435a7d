// Stand-in for the maker's EduUtils library, namespace EduUtils.Visual: sequences, particle events,
// bars, sprite arrays, timing and the camera helper, worked out from their callers in src/.
using System;
using System.Linq;
using UnityEngine;

namespace EduUtils.Visual
{
    /// <summary>Shows one of its transform's direct children at a time.</summary>
    public class ObjectSequence : MonoBehaviour
    {
        [SerializeField] int currentChildIndex;

        public GameObject[] children => Enumerable.Range(0, transform.childCount).Select(i => transform.GetChild(i).gameObject).ToArray();
        public int CurrentChildIndex => currentChildIndex;
        public GameObject CurrentChild => transform.GetChild(currentChildIndex).gameObject;

        public void setCurrentChildIndex(int index)
        {
            currentChildIndex = index;
            for (int i = 0; i < transform.childCount; i++) transform.GetChild(i).gameObject.SetActive(i == index);
        }
    }

    public class ParticleSystemEvent : MonoBehaviour
    {
        public delegate void ParticlySystemDoneDelegate(ParticleSystemEvent target);
        public event ParticlySystemDoneDelegate ParticleSystemDone;
        protected void RaiseDone() => ParticleSystemDone?.Invoke(this);
    }

    /// <summary>Once its object's particle system has played out, raises ParticleSystemDone and destroys the object.</summary>
    public class ParticleSystemCleaner : ParticleSystemEvent
    {
        void Update()
        {
            if (GetComponent<ParticleSystem>().IsAlive()) return;
            enabled = false;
            RaiseDone();
            Destroy(gameObject);
        }
    }

    /// <summary>A bar whose x scale shows precentage.</summary>
    public class ScalingBar : MonoBehaviour
    {
        public float precentage
        {
            get => transform.localScale.x;
            set => transform.localScale = new Vector3(value, transform.localScale.y, transform.localScale.z);
        }

        public static float calculatePrecentage(float value, float max) => value / max;
    }

    [Serializable]
    public class MultiDimensionalSpriteArray
    {
        public ObjectSequence[] elements;
        public ObjectSequence this[int index] => elements[index];
    }

    /// <summary>Time for a move at the pace of time seconds per distance units.</summary>
    public class TimeCalculator
    {
        readonly float distance, time;
        public TimeCalculator(float distance, float time) { this.distance = distance; this.time = time; }
        public float calcTime(Vector3 from, Vector3 to) => Vector3.Distance(from, to) / distance * time;
    }

    /// <summary>On the scene camera.</summary>
    public class EDUCam : MonoBehaviour
    {
        public static EDUCam Instance;
        public Camera attachedCamera;
        public Vector3 mousePosition => Input.mousePosition;

        void Awake()
        {
            Instance = this;
            attachedCamera = GetComponent<Camera>();
        }
    }
}
