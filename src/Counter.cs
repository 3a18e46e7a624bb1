/*
 * Shows an integer on a row of digit cards by scrolling each card's texture vertically. Awake
 * clones the prefab once per place and sizes each card's texture to one digit's height. SetNumber
 * splits the value into decimal digits, and DisplayCounter turns each digit into a target offset.
 * FixedUpdate then moves each card's actual offset toward its target over frames.
 */
using UnityEngine;

public class Counter : MonoBehaviour {
	[SerializeField] private GameObject prefab;
	[SerializeField] private Material mat;
	[SerializeField] private int places = 9;
	[SerializeField] private int digits = 10;
	[SerializeField] private float padding = 0.1f;
	[SerializeField] private Vector2 cardScale = Vector2.one;
	public float interval = 0.8f;
	public bool spinDown = false;
	private Renderer[] counters;
	private int[] counterNumbers;
	/// <summary>
	/// Holds each card's target offset for FixedUpdate; rawOffsets holds the same target before any
	/// whole-unit shift.
	/// </summary>
	private float[] offsets;
	private float[] rawOffsets;
	private int currentNumber;

	void Awake() {

		counterNumbers = new int[places];
		Debug.Log("Awake!");
		//Create a set of counters
		counters = new Renderer[places];
		offsets = new float[places];
		rawOffsets = new float[places];

		for (int i = 0; i < places; i++) {
			counterNumbers[i] = 0;
			// Card i sits i steps of card width plus padding to the left, so index 0 is the ones
			// digit at this object's position.
			GameObject tempCounter = (GameObject)Instantiate(prefab, transform.position + Vector3.left * (cardScale.x + padding) * i, Quaternion.identity);
			tempCounter.transform.localScale = new Vector3(cardScale.x, cardScale.y, 1);
			tempCounter.transform.parent = transform;
			counters [i] = tempCounter.GetComponent<Renderer>();
			if (mat != null) {
				counters[i].material = mat;
			}
			counters[i].material.SetTextureScale ("_MainTex", new Vector2(1, 1f/digits));
			offsets[i] = counters[i].material.GetTextureOffset ("_MainTex").y;
			rawOffsets[i] = counters[i].material.GetTextureOffset ("_MainTex").y;
		}
		CurrentNumber = 0;
	}

	public int CurrentNumber {
		get {
			return currentNumber;
		}
		set {
			SetNumber(value);
		}
	}


	void FixedUpdate()
	{
		if (counters.Length == 0) {
			return;
		}
		bool shouldShift = false;
		for (int i = 0; i < counters.Length; i++) {
			Vector2 offset = counters [i].material.GetTextureOffset ("_MainTex");
			// A card that is off target has its target moved by whole units below the current
			// offset, or above it when spinDown is set, so the scroll always runs in one
			// direction.
			if (offset.y != offsets [i]) {
				if (!spinDown) {
					while (offsets[i] > offset.y) {
						offsets[i] = offsets[i] - 1;
					}
				} else {
					while (offsets [i] < offset.y) {
						offsets[i] = offsets [i] + 1;
					}
				}
				shouldShift = true;
				float newY = Mathf.MoveTowards (offset.y, offsets [i], interval * Time.deltaTime);
				offset.y = newY;
				counters[i].material.SetTextureOffset ("_MainTex", offset);
			} else {
				// Once the card is on target, snap back to the unshifted value so the offsets stay
				// small.
				offset.y = rawOffsets [i];
				counters [i].material.SetTextureOffset ("_MainTex", offset);
				offsets [i] = rawOffsets [i];
			}
		}
	}

	public void AddNumber(int value)
	{
		SetNumber (currentNumber + value);
	}

	private void SetNumber(int value) {
		currentNumber = value;
		int[] values = GetIntArray (currentNumber);
		for (int i = 0; i < values.Length; i++) {
			DisplayCounter (values [i], i);
		}
	}

	/// <summary>
	/// Returns the lowest places digits, least significant first, and drops higher digits; for
	/// example, 1234 with places 3 gives 4, 3, 2.
	/// </summary>
	private int[] GetIntArray(int num)
	{
		var intArray = new System.Collections.Generic.List<int>();
		for (int i = 0; i < places; i++) {
			intArray.Add (num % 10);
			num /= 10;
		}
		if (intArray.Count == 0) {
			intArray.Add (0);
		}
		return intArray.ToArray ();
	}

	private void DisplayCounter(int toDisplay, int index) {
		counterNumbers [index] = toDisplay;
		// With digits 10, digit 3 gives 1 - 0.1 - 0.3 = 0.6, so digit 0 sits at the top slice of
		// the texture.
		float heightOffset = 1f - 1f/digits - toDisplay * (1f / digits);
		rawOffsets [index] = heightOffset;
		offsets [index] = rawOffsets[index];
		// Carry: show this card as 0 and add one to the next card, where there is one.
		if (toDisplay >= digits && index < places - 1)
		{
			AudioController.Play("Chime");
			counterNumbers [index] = 0;
			counters [index].material.SetTextureOffset ("_MainTex", new Vector2 (0, 1f - 1f/digits - 0 * (1f / digits)));
			DisplayCounter (counterNumbers [index + 1]+1, index + 1);
		}
	}

	private void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.green;
		for (int i = 0; i < places; i++) {
			Gizmos.DrawWireCube (transform.position + Vector3.left * ((cardScale.x + padding) * i), new Vector3(cardScale.x, cardScale.y, .1f));
		}
	}
}
