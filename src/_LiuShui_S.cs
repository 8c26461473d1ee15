/*
 * Scrolls the mesh's main texture every frame, tiling it ten times per unit of local scale and
 * moving its offset 0.2 per second horizontally and 1 vertically.
 */
using UnityEngine;

public class _LiuShui_S : MonoBehaviour
{

	private Material material;
	private float fTextureOffsetX = 0;
	private float fTextureOffsetY = 0;

	void Awake()
	{
		// Renderer.material hands back this renderer's own material instance, so the scrolling
		// leaves other objects that share the material unchanged.
		material = gameObject.GetComponent<MeshRenderer> ().material;
	}

	void Start()
	{
		Update ();
	}
	// Update is called once per frame
	void Update()
	{
		fTextureOffsetX += Time.deltaTime * 0.2f;

		fTextureOffsetY += Time.deltaTime * 1f;
		material.SetTextureScale ("_MainTex", new Vector2 (gameObject.transform.localScale.x * 10, gameObject.transform.localScale.y * 10));
		material.SetTextureOffset ("_MainTex", new Vector2 (fTextureOffsetX, fTextureOffsetY));

	}
}
