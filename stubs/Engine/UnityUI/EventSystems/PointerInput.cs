// Stand-in for the uGUI EventSystem's pointer dispatch (stub-only entry point): a player's click on a named UI object.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public static class PointerInput
    {
        /// <summary>
        /// Clicks go as uGUI sends them: a raycast filter (ICanvasRaycastFilter) on the object or a parent, or a
        /// disabled GraphicRaycaster over it, lets the click pass through (nothing handled). Otherwise pointer down
        /// goes to the nearest object (itself or a parent) with an IPointerDownHandler, pointer up to the pressed
        /// object, and click to the nearest IPointerClickHandler when it is that same pressed object; every enabled
        /// handler component on the receiving object is called. A Button's own click invokes onClick when it is
        /// active and interactable. Returns whether any handler took part (a non-interactable Selectable does not count).
        /// </summary>
        public static bool Click(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;

            Vector2 screen = ScreenPositionOf(go);
            if (!Hittable(go, screen)) return false;

            var data = new PointerEventData
            {
                pointerEnter = go,
                position = screen,
                pressPosition = screen
            };

            bool handled = false;

            // pointer down
            GameObject downTarget = HandlerObject<IPointerDownHandler>(go);
            foreach (IPointerDownHandler h in Handlers<IPointerDownHandler>(downTarget))
            {
                handled |= Counts(h);
                h.OnPointerDown(data);
            }
            GameObject pressed = downTarget ?? HandlerObject<IPointerClickHandler>(go);
            data.pointerPress = pressed;

            // pointer up, on what was pressed
            foreach (IPointerUpHandler h in Handlers<IPointerUpHandler>(pressed))
            {
                handled |= Counts(h);
                h.OnPointerUp(data);
            }

            // click, when the pointer is released over what was pressed
            GameObject clickTarget = HandlerObject<IPointerClickHandler>(go);
            if (pressed != null && clickTarget == pressed)
            {
                foreach (IPointerClickHandler h in Handlers<IPointerClickHandler>(clickTarget))
                {
                    handled |= Counts(h);
                    h.OnPointerClick(data);
                }
            }
            return handled;
        }

        // A Selectable (Button...) that is not interactable ignores the pointer; other handlers count.
        private static bool Counts(object handler)
        {
            Selectable s = handler as Selectable;
            return s == null || s.IsInteractable();
        }

        private static bool Usable(Component c)
        {
            if (c == null || !c.gameObject.activeInHierarchy) return false;
            Behaviour b = c as Behaviour;
            return b == null || b.enabled;
        }

        // The object itself or its nearest parent that holds an enabled T.
        private static GameObject HandlerObject<T>(GameObject go) where T : class
        {
            for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
            {
                if (Handlers<T>(t.gameObject).Count > 0) return t.gameObject;
            }
            return null;
        }

        private static List<T> Handlers<T>(GameObject go) where T : class
        {
            var list = new List<T>();
            if (go == null || !go.activeInHierarchy) return list;
            foreach (Component c in go.GetComponents<Component>())
            {
                T h = c as T;
                if (h != null && Usable(c)) list.Add(h);
            }
            return list;
        }

        // Looks without GetComponent<T>, which would add T to a placeholder prefab's clone.
        private static T Find<T>(GameObject go) where T : Component
        {
            foreach (Component c in go.GetComponents<Component>())
            {
                T found = c as T;
                if (found != null) return found;
            }
            return null;
        }

        // Raycast filters on the object and its parents, and the GraphicRaycaster of the canvas over it.
        private static bool Hittable(GameObject go, Vector2 screen)
        {
            Camera cam = Camera.main;
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                foreach (Component c in t.GetComponents<Component>())
                {
                    var filter = c as ICanvasRaycastFilter;
                    if (filter != null && Usable(c) && !filter.IsRaycastLocationValid(screen, cam)) return false;
                }
            }
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                GraphicRaycaster raycaster = Find<GraphicRaycaster>(t.gameObject);
                if (raycaster != null) return raycaster.enabled;
            }
            return true;
        }

        // Where the object shows on screen: an overlay canvas works in screen pixels, the rest through a camera.
        private static Vector2 ScreenPositionOf(GameObject go)
        {
            Vector3 world = go.transform.position;
            Canvas canvas = null;
            for (Transform t = go.transform; t != null && canvas == null; t = t.parent)
            {
                canvas = Find<Canvas>(t.gameObject);
            }
            if (canvas != null && canvas.renderMode == RenderMode.ScreenSpaceOverlay)
            {
                return new Vector2(world.x, world.y);
            }
            Camera cam = Camera.main;
            if (cam == null) return new Vector2(world.x, world.y);
            Vector3 s = cam.WorldToScreenPoint(world);
            return new Vector2(s.x, s.y);
        }
    }
}
