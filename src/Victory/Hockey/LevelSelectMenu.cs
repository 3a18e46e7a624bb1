/*
 * Builds the level-select grid. Refresh destroys every existing button tagged LevelSelectButton,
 * then lays out one button per level in rows of five, plus a trailing coming-soon tile. Buttons
 * above the saved progress are shown locked and cannot be clicked. Start keeps the menu at its
 * local origin with zero scale.
 */
namespace Victory.Hockey
{
    using UnityEngine;

    public class LevelSelectMenu : MonoBehaviour {
        #region ArrayButtons
        [SerializeField] private GameObject levelSelectBtn;
        [SerializeField] private GameObject comingSoon;
        [SerializeField] private GameObject comingSoonFR;

        [SerializeField] private Sprite lockedLevel;
        #endregion

    void Start()
    {
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.zero;
    }

	public void Refresh()
    {
            // Initializing variables
            float x = 0;
            float y = 0;
            // Offsets that shift the grid so the first column lands at local x -10.4 and the first
            // row at y 6.5.
            float initial_x = 14.5f;
            float initial_y = -6.5f;

            // Finds the level select button object and destroys them
            GameObject[] levelBtns = GameObject.FindGameObjectsWithTag("LevelSelectButton");
            foreach (GameObject obj in levelBtns)
            {
                Destroy(obj);
            }

            // Spawning level select buttons in pages
            for (int i = 0; i <= GameManager.levels.Length; i++)
            {

                // if current level divided by 5 has no remainder and level is not 0
                if ( i % 5 == 0 && i > 0)
                {

                    // Every fifth item starts a new row 5 units lower, with x restarting from 0.
                    x = 0;
                    y += -5;

                }

                // Sets the current x position of the level select button
                x += 4.1f;

                if ( i == GameManager.levels.Length )
                {
                    GameObject levelSelectButtonTemp = Instantiate (comingSoon, new Vector3 (x - initial_x, y - initial_y, 1), Quaternion.identity) as GameObject;
                    levelSelectButtonTemp.transform.parent = transform;
                    // Raised 0.42 units, the same lift applied to locked buttons.
                    levelSelectButtonTemp.transform.localPosition = new Vector3 (x - initial_x, y - initial_y + 0.42f, 1);

                    // The tile's text only stays visible when the saved progress equals the level
                    // count.
                    if( ScoreModel.Instance().GetLevelProgress() != GameManager.levels.Length )
                    {
                        levelSelectButtonTemp.transform.FindChild ("Button").FindChild ("Text").gameObject.SetActive(false);
                    }
                }

                // Instantiate the button
                else
                {
                    GameObject levelSelectButtonTemp = Instantiate(levelSelectBtn, new Vector3(x - initial_x, y - initial_y, 1), Quaternion.identity) as GameObject;
                    levelSelectButtonTemp.transform.parent = transform;
                    levelSelectButtonTemp.transform.localPosition = new Vector3(x - initial_x, y - initial_y, 1);

                    // Set before the button's Start runs, so its label and stars use this index.
                    levelSelectButtonTemp.transform.FindChild("Button").gameObject.GetComponent<LevelSelectBtn>().levelNumber = i;

                    // Locks the level select once the level number is not passed
                    if ( i > 0 && i > ScoreModel.Instance().GetLevelProgress() )
                    {
                        levelSelectButtonTemp.transform.localPosition += new Vector3 (0, 0.42f, 0);

                        levelSelectButtonTemp.transform.FindChild("Button").gameObject.GetComponent<SpriteRenderer> ().sprite = lockedLevel;
                        // Without its collider the button receives no mouse clicks, so
                        // LevelSelectBtn.OnMouseDown cannot load a locked level.
                        levelSelectButtonTemp.transform.FindChild("Button").gameObject.GetComponent<BoxCollider2D> ().enabled = false;

                        foreach (Transform child in levelSelectButtonTemp.transform.FindChild("Button")) {
                            // Hides the number and star children of the locked button.
                            child.gameObject.SetActive (false);
                        }
                    }
                }

                x++;
            }
        //Transitions the level select background
        transform.FindChild("background").gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0.3f);
	}
}

}
