/*
 * Ignores clicks and dismissal until two seconds after Awake, when the invoked AllowInput opens
 * the gate; after that, a click logs a message and Dismiss deactivates every direct child.
 */
using UnityEngine;

namespace Victory
{
	namespace UI
	{
		public class DialogBox : MonoBehaviour {
			bool allowInput = false;

			void Awake()
			{
				Invoke ("AllowInput", 2.0f);
			}

			public void AllowInput()
			{
				allowInput = true;
			}

			public void OnClickHandler()
			{
				RecieveInput ();
			}

			private void RecieveInput()
			{
				if (allowInput) {
					Input ();
				}
			}

			private void Input()
			{
				Debug.Log ("Clicked!");
			}

			public void Dismiss()
			{
				if (allowInput) {
					foreach (Transform child in this.gameObject.transform) {
						child.gameObject.SetActive (false);
					}
				}
			}
		}
	}
}
