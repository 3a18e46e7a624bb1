/*
 * MonoBehaviour holding only a public Counter reference, scoreCounter, assigned from outside.
 */
using UnityEngine;
using Victory.Utils;
using Victory.UI;


public class ScoreController : MonoBehaviour {
	
	public Counter scoreCounter;
	
}
