/*
 * Stretches a background sprite so it covers the main orthographic camera's view, with some
 * overlap.
 */
using UnityEngine;

public class ScaleBackground : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Resize ();
	}

	void Resize(){
		var spriteRenderer = GetComponent<SpriteRenderer>();
		if (spriteRenderer == null) {return;}
		transform.localScale = new Vector3(1f, 1f, 1f);
		
		var width = spriteRenderer.sprite.bounds.size.x;
		var height = spriteRenderer.sprite.bounds.size.y * 0.9f;
		
		var worldScreenHeight = Camera.main.orthographicSize * 2.0f;
		// With orthographicSize 5 on 1920×1080, height is 10 and width is about 19.56, including
		// the 1.1 margin.
		var worldScreenWidth =  worldScreenHeight / Screen.height * Screen.width * 1.1f ;
		
		var scale = transform.localScale;
		scale.x = worldScreenWidth / width;
		transform.localScale = scale * 1.1f;

		var scale2 = transform.localScale;
		scale2.y = worldScreenHeight / height;
		transform.localScale = scale2;
	}

}
