/*
 * Scales a health bar along x by the fraction of health left, against the health and width read
 * once in Awake. Update recomputes the fraction every frame, and with no player assigned nothing
 * is scaled.
 */
using System;
using UnityEngine;


namespace Victory.Utils
{
    public class HealthBar : MonoBehaviour
    {
        public GameObject healthbar;
        public GameObject player;

        private int health;
        private int maxhealth;
        private float healthPercent;
        private float maxScale;

        private void Awake()
        {
            if (player != null)
            {
                health = GetHealth();
                maxhealth = health;
                // The bar's starting x scale is taken as its full width.
                maxScale = healthbar.transform.localScale.x;
            }
            healthPercent = 0;
        }

        private void Update()
        {
            if (player != null)
            {
                // Converting to float keeps the ratio from truncating to 0, e.g. health 50 of 100
                // with maxScale 2 gives an x scale of 1.
                healthPercent = Convert.ToSingle(GetHealth()) / Convert.ToSingle(maxhealth);
                healthbar.transform.localScale = new Vector3(healthPercent * maxScale, healthbar.transform.localScale.y, healthbar.transform.localScale.z);
            }
        }

        private int GetHealth()
        {
            return 1;
        }
    }
}
