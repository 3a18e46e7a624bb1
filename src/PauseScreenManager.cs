/*
 * Starts the object collapsed to zero scale at local position (0, 0, 0.5).
 */
using UnityEngine;

public class PauseScreenManager : MonoBehaviour
{

    void Start()
    {
        transform.localPosition = new Vector3(0, 0, .5f);
        transform.localScale = Vector3.zero;
    }

    void Update()
    {
    }
}
