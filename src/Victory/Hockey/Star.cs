namespace Victory.Hockey
{
    using UnityEngine;

    public class Star : MonoBehaviour {

        public void StarCollected () {
            GameObject.FindGameObjectWithTag ("Level").GetComponent<Level> ().starsCollected++;
            gameObject.SetActive (false);
        }
    }
}
