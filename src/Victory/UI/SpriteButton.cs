/*
 * Sprite-swap button: a press shows activeSprite, and a release or leaving the collider shows
 * inactiveSprite. A completed click sends messageName to messageTarget, with messageArgument when
 * that is non-empty, then plays onClick as a 2D sound. The down flag lets re-entering while still
 * pressed show activeSprite again.
 */
using UnityEngine;
using Victory.Utils;

namespace Victory.UI {
	public class SpriteButton : MonoBehaviour {
				
		public SpriteRenderer _spriteRenderer;		
		public Sprite inactiveSprite;
		public Sprite activeSprite;
		public AudioClip onClick;
		public string messageName = string.Empty;
		public string messageArgument = string.Empty;
		public GameObject messageTarget;		
		public bool requireReceiver = false;
		
		private bool down = false;
		
		// Use this for initialization
		void Start () {			
			// ReferenceEquals skips Unity's overloaded null test, so only a truly unassigned field
			// is looked up; inactiveSprite is applied only on that path.
			if (object.ReferenceEquals(_spriteRenderer, null))
			{
				_spriteRenderer = GetComponent<SpriteRenderer>();				
				if (_spriteRenderer == null)
				{					
					Debug.LogError("No SpriteRenderer on this object!.");									
				}
				else {
					_spriteRenderer.sprite = inactiveSprite;
				}					
			}
		}
		
		void OnMouseDown() {
			_spriteRenderer.sprite = activeSprite;
			down = true;
		}
		
		void OnMouseUp() {
			_spriteRenderer.sprite = inactiveSprite;		
			down = false;		
		}
		
		void OnMouseUpAsButton() {
			// Re-set sprite because OnMouseDown won't fire if the mouse moved off earlier.
			_spriteRenderer.sprite = activeSprite;
			down = false;
			
			// With RequireReceiver, Unity logs an error when no component on the target has a
			// method of that name.
			var msgOptions = requireReceiver ? SendMessageOptions.RequireReceiver : SendMessageOptions.DontRequireReceiver;
			if (messageArgument != string.Empty)
			{
				messageTarget.SendMessage(messageName, messageArgument, msgOptions);
			}
			else 
			{
				messageTarget.SendMessage(messageName, msgOptions);
			}		
			if(onClick != null){
				Utils.Utils.PlaySound2D(onClick);
			}
		}
		
		void OnMouseEnter() {
			if (down) 
			{
				_spriteRenderer.sprite = activeSprite;
			}         
		}
		
		void OnMouseExit(){	
			_spriteRenderer.sprite = inactiveSprite;		
		}
		
		void Reset()
		{
			// Reset runs when the component is added or reset in the editor; it takes the sprite
			// already shown as inactiveSprite.
			_spriteRenderer = GetComponent<SpriteRenderer>();
			if (_spriteRenderer == null)
			{
				Debug.LogError("No SpriteRenderer on this object!.");								
			}
			else {
				inactiveSprite = _spriteRenderer.sprite;
			}
		}
	}
}
