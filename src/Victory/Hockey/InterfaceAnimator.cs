namespace Victory.Hockey
{
    using System.Collections;
    using UnityEngine;

    /// <summary>
    /// Lazy singleton, not a MonoBehaviour: callers run its coroutines.
    /// </summary>
    public class InterfaceAnimator {

        private static InterfaceAnimator thisAnimator;
        public static InterfaceAnimator Instance () {
            if (thisAnimator == null) thisAnimator = new InterfaceAnimator ();
            return thisAnimator;
        }

        public IEnumerator BounceIn (GameObject go) {
            return BounceIn (go, Vector3.one);
        }

        /// <summary>
        /// Grows the scale from zero to 1.2 times scale in 0.2 s, then settles on scale by 0.3 s.
        /// </summary>
        public IEnumerator BounceIn (GameObject go, Vector3 scale) {
            for (float time = 0; time < 0.3f; time += Time.deltaTime) {
                go.transform.localScale = scale * (time < 0.2f ? time * 6f : 1.2f - (time - 0.2f) * 2f);
                yield return null;
            }
            go.transform.localScale = scale;
        }
    }
}
