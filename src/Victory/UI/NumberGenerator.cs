/*
 * Spawns one prefab sprite per element of Utils.GetIntArray(toDisplay) as children of this object,
 * placed left to right with random jitter and tilt.
 */
using UnityEngine;
using Victory.Utils;

namespace Victory.UI
{
public class NumberGenerator : MonoBehaviour {
	[SerializeField] GameObject prefab;
	[SerializeField] string spriteBaseName;
	
	
	public Vector2 shiftLimits;
	public float rotateLimit;
	
	public void DisplayNumber(int toDisplay){
		var sigFigures = Utils.Utils.GetIntArray(toDisplay);
		for (int i = 0; i < sigFigures.Length; i++){
			// Element i sits i prefab x-scales to the right of this object, plus a random offset
			// within ±shiftLimits; with x-scale 1, element 2 is at x + 2.
			Vector3 shift = new Vector3((i) * prefab.transform.localScale.x, 0, 0) + new Vector3(Random.Range(-shiftLimits.x, shiftLimits.x), Random.Range(-shiftLimits.y, shiftLimits.y),0);
			var spawned = (GameObject)Instantiate(prefab, this.transform.position + shift, Quaternion.identity);
			spawned.transform.Rotate(Vector3.back, (Random.Range(-rotateLimit, rotateLimit)));
			// The sprite name is spriteBaseName plus the element, so base "num_" and element 7
			// give "num_7".
			spawned.GetComponent<tk2dSprite>().SetSprite(spriteBaseName + sigFigures[i].ToString());
			spawned.transform.parent = this.transform;
			spawned.name = spawned.name.Replace("(Clone)",sigFigures[i].ToString());
		}
	}
}
}
