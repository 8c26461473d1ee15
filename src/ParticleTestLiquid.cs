/*
 * Flags this particle object in gmeTarObj when its particles hit an object named "ShowWaterUpTar".
 * The flag is cleared at Start and in every LateUpdate. On a hit, an "880Particle" object also
 * hides its child liquid if that child is playing.
 */
using UnityEngine;

public class ParticleTestLiquid : MonoBehaviour
{
    public GameObject gmeTarObj;

	// Use this for initialization
	void Start () {
        gmeTarObj = null;
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    private void LateUpdate()
    {
        // Clearing here means gmeTarObj stays set only from a collision until this frame's
        // LateUpdate.
        gmeTarObj = null;
    }

    void OnParticleCollision(GameObject other)
    {
        if (other.name == "ShowWaterUpTar")
        {
            gmeTarObj = this.gameObject;

            if (this.gameObject.name.StartsWith("880Particle"))
            {
                GameObject gtLiquid = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "880Liquid");
                if (gtLiquid != null && gtLiquid.GetComponent<ParticleSystem>().isPlaying)
                {
                    gtLiquid.SetActive(false);
                }
            }
        }
    }
}
