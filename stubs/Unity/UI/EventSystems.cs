// Stand-in for UnityEngine.EventSystems (Unity UI's event system): event data, handler interfaces, and a host hook that plays pointer gestures through the handlers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }

    public class EventSystem : MonoBehaviour
    {
        /// <summary>The first enabled EventSystem in an active object; null if none.</summary>
        public static EventSystem current
            => Engine.SceneObjects().Where(g => g.Live).SelectMany(g => g.components).OfType<EventSystem>()
                   .FirstOrDefault(e => !e.destroyed && e.enabled);
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0 }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        /// <summary>The object the pointer is over.</summary>
        public GameObject pointerEnter { get; set; }
        /// <summary>The object that got the pointer down (or would get the click).</summary>
        public GameObject pointerPress { get; set; }
        /// <summary>The object being dragged; a begin-drag handler may set it to null to cancel the drag.</summary>
        public GameObject pointerDrag { get; set; }
        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
        public InputButton button { get; set; }
        public bool dragging { get; set; }
        public bool eligibleForClick { get; set; }
        public int clickCount { get; set; }
    }

    /// <summary>
    /// Host hook: plays mouse gestures through the handler interfaces in the order Unity's
    /// EventSystem (PointerInputModule) uses. The target objects stand for what the raycast hit.
    /// A handler is called on a component only if it is an active and enabled behaviour.
    /// </summary>
    public static class PointerInput
    {
        private static GameObject s_hovered;

        static PointerInput()
        {
            Engine.Resetting += () => s_hovered = null;
        }

        /// <summary>
        /// A left-button drag of <paramref name="from"/> released over <paramref name="to"/>:
        /// OnPointerDown (first handler up from <paramref name="from"/>); pointerDrag = the first
        /// object up from <paramref name="from"/> with an IDragHandler; the pointer moves to
        /// <paramref name="to"/>'s position; OnBeginDrag and OnDrag on pointerDrag; OnPointerUp on
        /// the pressed object; OnDrop on the first IDropHandler up from <paramref name="to"/>;
        /// OnEndDrag on pointerDrag. A begin-drag handler that sets pointerDrag to null cancels
        /// OnDrag, OnDrop and OnEndDrag, as in Unity. No enter or exit is sent (see Hover).
        /// </summary>
        public static void Drag(GameObject from, GameObject to)
        {
            if (from == null) throw new ArgumentNullException(nameof(from));
            PointerEventData ev = Press(from);

            ev.pointerDrag = GetEventHandler<IDragHandler>(from);
            if (ev.pointerDrag != null)
            {
                if (to != null) Input.SetMousePosition(to.transform.position);
                ev.position = Input.mousePosition;
                ev.pointerEnter = to;
                Execute<IBeginDragHandler>(ev.pointerDrag, h => h.OnBeginDrag(ev));
                ev.dragging = true;
                if (ev.pointerPress != ev.pointerDrag)
                {
                    Execute<IPointerUpHandler>(ev.pointerPress, h => h.OnPointerUp(ev));
                    ev.eligibleForClick = false;
                    ev.pointerPress = null;
                }
                if (ev.pointerDrag != null) Execute<IDragHandler>(ev.pointerDrag, h => h.OnDrag(ev));
            }

            Release(ev, to);
        }

        /// <summary>A left click on <paramref name="target"/>: pointer down, up and click, as the drag's press and release.</summary>
        public static void Click(GameObject target) => Release(Press(target), target);

        /// <summary>The pointer enters <paramref name="target"/> (null: leaves everything): OnPointerExit
        /// on the objects left and OnPointerEnter on the target and each parent it newly enters.</summary>
        public static void Hover(GameObject target)
        {
            var ev = new PointerEventData(EventSystem.current) { position = Input.mousePosition };
            GameObject old = s_hovered == null ? null : s_hovered;
            if (target == null) target = null; // a destroyed object counts as none
            if (ReferenceEquals(old, target)) return;
            GameObject common = CommonRoot(old, target);

            for (Transform t = old != null ? old.transform : null; t != null && t.gameObject != common; t = t.parent)
            {
                ev.pointerEnter = old;
                Execute<IPointerExitHandler>(t.gameObject, h => h.OnPointerExit(ev));
            }

            s_hovered = target;
            ev.pointerEnter = target;
            for (Transform t = target != null ? target.transform : null; t != null && t.gameObject != common; t = t.parent)
                Execute<IPointerEnterHandler>(t.gameObject, h => h.OnPointerEnter(ev));
        }

        private static PointerEventData Press(GameObject target)
        {
            var ev = new PointerEventData(EventSystem.current)
            {
                button = PointerEventData.InputButton.Left,
                position = Input.mousePosition,
                pressPosition = Input.mousePosition,
                pointerEnter = target,
                eligibleForClick = true,
                clickCount = 1,
            };
            GameObject pressed = ExecuteHierarchy<IPointerDownHandler>(target, h => h.OnPointerDown(ev));
            ev.pointerPress = pressed ?? GetEventHandler<IPointerClickHandler>(target);
            return ev;
        }

        private static void Release(PointerEventData ev, GameObject over)
        {
            Execute<IPointerUpHandler>(ev.pointerPress, h => h.OnPointerUp(ev));
            GameObject clickHandler = over != null ? GetEventHandler<IPointerClickHandler>(over) : null;
            if (ev.pointerPress != null && ev.pointerPress == clickHandler && ev.eligibleForClick)
                Execute<IPointerClickHandler>(ev.pointerPress, h => h.OnPointerClick(ev));
            if (ev.pointerDrag != null && ev.dragging && over != null)
                ExecuteHierarchy<IDropHandler>(over, h => h.OnDrop(ev));
            if (ev.pointerDrag != null && ev.dragging)
                Execute<IEndDragHandler>(ev.pointerDrag, h => h.OnEndDrag(ev));
            ev.eligibleForClick = false;
            ev.pointerPress = null;
            ev.pointerDrag = null;
            ev.dragging = false;
        }

        private static List<T> Handlers<T>(GameObject go) where T : class
        {
            var list = new List<T>();
            if (go == null || !go.activeInHierarchy) return list;
            foreach (Component c in go.components.ToList())
                if (c is T h && !c.destroyed && (!(c is Behaviour b) || b.isActiveAndEnabled)) list.Add(h);
            return list;
        }

        /// <summary>Calls the handler on every eligible component of the object; true if any.</summary>
        private static bool Execute<T>(GameObject go, Action<T> call) where T : class
        {
            List<T> handlers = Handlers<T>(go);
            foreach (T h in handlers)
            {
                try { call(h); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    if (Engine.ThrowExceptions) throw;
                }
            }
            return handlers.Count > 0;
        }

        /// <summary>From the object up through its parents, to the first that handles the event.</summary>
        private static GameObject ExecuteHierarchy<T>(GameObject go, Action<T> call) where T : class
        {
            for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
                if (Execute(t.gameObject, call)) return t.gameObject;
            return null;
        }

        private static GameObject GetEventHandler<T>(GameObject go) where T : class
        {
            for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
                if (Handlers<T>(t.gameObject).Count > 0) return t.gameObject;
            return null;
        }

        private static GameObject CommonRoot(GameObject a, GameObject b)
        {
            if (a == null || b == null) return null;
            for (Transform ta = a.transform; ta != null; ta = ta.parent)
                for (Transform tb = b.transform; tb != null; tb = tb.parent)
                    if (ta == tb) return ta.gameObject;
            return null;
        }
    }
}
