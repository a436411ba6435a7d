// Stand-in for the maker's EduUtils library, namespace EduUtils.Events: mouse, trigger and keyboard
// events, GetOrAddComponent and Geom, worked out from their callers in src/.
using System.Collections.Generic;
using EduUtils.Visual;
using UnityEngine;

namespace EduUtils.Events
{
    public enum MouseEventType { DOWN, UP, CLICK, OnClick = CLICK, MOUSEUP = UP }

    public abstract class GenericMouseEvent<T> : MonoBehaviour
    {
        public delegate void MouseDelegate(T target, MouseEventType type);
        public event MouseDelegate MouseEvent;
        protected abstract T Target { get; }

        void OnMouseDown() => MouseEvent?.Invoke(Target, MouseEventType.DOWN);
        void OnMouseUp() => MouseEvent?.Invoke(Target, MouseEventType.UP);
        void OnMouseUpAsButton() => MouseEvent?.Invoke(Target, MouseEventType.CLICK);
    }

    public class MouseEventSystem : GenericMouseEvent<GameObject>
    {
        protected override GameObject Target => gameObject;
    }

    public class SequenceMouseEvent : GenericMouseEvent<ObjectSequence>
    {
        protected override ObjectSequence Target => GetComponent<ObjectSequence>();
    }

    public class ColliderEventSystem : MonoBehaviour
    {
        public delegate void ColliderDelegate(ColliderEventSystem eventTarget, Collider2D other);
        public event ColliderDelegate TriggerEntered;
        void OnTriggerEnter2D(Collider2D other) => TriggerEntered?.Invoke(this, other);
    }

    public enum KeyboardEventType { PRESSED }

    /// <summary>Raises PRESSED, with the mapped key, for each watched key pressed this frame.</summary>
    public class KeyboardEventSystem : MonoBehaviour
    {
        public delegate void KeyboardDelegate(KeyboardEventType type, KeyCode key);
        public event KeyboardDelegate KeyBoardEvent;
        readonly Dictionary<KeyCode, KeyCode> keys = new Dictionary<KeyCode, KeyCode>();

        public void addKey(KeyCode key) => keys[key] = key;
        public void addMap(KeyCode from, KeyCode to) => keys[from] = to;

        void Update()
        {
            foreach (var pair in keys)
                if (Input.GetKeyDown(pair.Key)) KeyBoardEvent?.Invoke(KeyboardEventType.PRESSED, pair.Value);
        }
    }

    public static class GameObjectExtensions
    {
        public static T GetOrAddComponent<T>(this GameObject go) where T : Component, new() =>
            go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    public static class Geom
    {
        /// <summary>Pushes the body from `from` toward `to` with a force of the given size.</summary>
        public static void launchObj(Rigidbody2D body, Vector3 from, Vector3 to, float force) =>
            body.AddForce(((Vector2)(to - from)).normalized * force);
    }
}
