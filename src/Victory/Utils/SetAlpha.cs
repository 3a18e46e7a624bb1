/*
 * Sets only the alpha of a GameObject's material colour and keeps its RGB; an object with neither
 * Renderer nor SpriteRenderer gets a warning and is left unchanged.
 */
using UnityEngine;

namespace Victory.Utils
{
public static class SetAlpha {

	public static void To (GameObject go, float alpha) 
	{
		if (go.GetComponent<Renderer>() == null && go.GetComponent<SpriteRenderer>() == null) {
			Debug.LogWarning("GameObject " + go.name + " has no renderer, SetAlpha.To returning");
			return;
		}
		
		var cRenderer = go.GetComponent<SpriteRenderer>() != null ? go.GetComponent<SpriteRenderer>().renderer : go.renderer;
		
	
		var fromColor = cRenderer.material.color;		
		go.renderer.material.color = new Color(fromColor.r, fromColor.g, fromColor.b, alpha);
	}
}
}
