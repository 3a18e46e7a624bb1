/*
 * A Player whose shots use force 3200 through getForce.
 */
namespace Victory.Hockey
{
    using UnityEngine;

    public class Shooter : Player {

        void Start () {
            force = 3200;
            getForce = force;
        }

    }
}
