/*
 * Extension methods that switch GameObjects and their child hierarchies on or off, either by
 * active state or by enabling renderers. The active-state helpers walk the transform tree
 * depth-first by recursion, and the name-filtered overload hands matching children to the
 * unfiltered one, while the renderer helper collects renderers with GetComponentsInChildren
 * instead.
 */
using System;
using UnityEngine;


namespace Victory.Utils
{
	public static class GameObjectExtensions
    {
        public static void SetActiveAndRecurse(this GameObject go, Boolean value)
        {
            if (go == null)
                return;

            go.SetActive(value);

            // Iterating a Transform yields only its direct children, so recursion is what reaches
            // deeper levels.
            foreach (Transform t in go.transform)
                t.gameObject.SetActiveAndRecurse(value);
        }

        public static void SetActiveAndRecurse(this GameObject go, string SupName, Boolean value)
        {
            if (go == null) return;

            // This is a substring match, so a SupName of "Bar" also matches "HealthBar".
            if (go.name.Contains(SupName))
                go.SetActive(value);

            foreach (Transform t in go.transform)
            {
                // A child whose name doesn't match is skipped together with its whole subtree.
                if (t.gameObject.name.Contains(SupName))
                {
                    t.gameObject.SetActive(value);
                    // The unfiltered overload sets every descendant of a matching child, whatever
                    // its name.
                    t.gameObject.SetActiveAndRecurse(value);
                }    
            }
        }

        public static void MakeVisible(this GameObject go, Boolean value)
        {
            if (go == null)
                return;

            // Objects with neither a Renderer nor a SpriteRenderer are left untouched.
            if (go.GetComponent<Renderer>() == null && go.GetComponent<SpriteRenderer>() == null)
                return;


            Renderer renderer = null;

            if (go.GetComponent<SpriteRenderer>() != null)
                renderer = go.GetComponent<SpriteRenderer>().renderer;
            renderer = go.renderer;

            if (value)
            {
                renderer.enabled = true;
                // GetComponentsInChildren includes this object's own renderers and, by default,
                // skips inactive children.
                var renderers = go.GetComponentsInChildren<Renderer>();
                foreach (Renderer r in renderers) r.enabled = true;
            }
            else
            {
                renderer.enabled = false;
                var renderers = go.GetComponentsInChildren<Renderer>();
                foreach (Renderer r in renderers) r.enabled = false;
            }
        }
    }
}
