/*
 * Snaps a held object onto a JudgePosition trigger whose parent is named jiazi, then lifts it 0.02
 * units with iTween and sets the parent's TieDing_S isMoCa. OnTriggerEnter captures the parent and
 * arms the sequence; Update starts the move on its first frame and ends it after four seconds.
 */
using System.Collections;
using UnityEngine;

public class garvetec_chu_030_ShaZhi : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // While held, the first child's rotation is zeroed each frame.
        if (gameObject.layer == LayerMask.NameToLayer("PickUp"))
        {
            transform.GetChild(0).transform.localEulerAngles = new Vector3(0, 0, 0);
        }

        if (MoCaToMeiTiao)
        {
            // The timer is still zero only on the first frame, so the move starts once.
            if (timeToMoCa == 0)
            {
                Hashtable param = new Hashtable();
                param.Add("position", transform.position + new Vector3(0, 0.02f, 0));
                param.Add("time", 1f);
                param.Add("name", "JudgePosition");
                iTween.MoveTo(gameObject, param);

                if (meiTiao)
                {
                    meiTiao.GetComponent<TieDing_S>().isMoCa = true;
                }
            }
        }

        if (MoCaToMeiTiao)
        {
            timeToMoCa += Time.deltaTime;

            // After four seconds the parent is released and any running tween is stopped.
            if (timeToMoCa > 4f)
            {
                MoCaToMeiTiao = false;
                meiTiao = null;

                if (GetComponent<iTween>() != null)
                {
                    iTween.Stop(gameObject);
                }
            }
        }

        if (meiTiao != null)
        {
            // Keeps the parent on BeRead until it is released.
            meiTiao.layer = LayerMask.NameToLayer("BeRead");
        }
    }

    private bool MoCaToMeiTiao = false;
    private float timeToMoCa = 0;

    GameObject meiTiao;

    private void OnTriggerEnter(Collider other)
    {
        if (other.name.StartsWith("JudgePosition"))
        {
            if (other.transform.parent.name.StartsWith("jiazi"))
            {
                if (gameObject.layer == LayerMask.NameToLayer("PickUp"))
                {
                    // The timer never resets, so the sequence runs at most once.
                    if (timeToMoCa == 0)
                    {
                        meiTiao = other.gameObject.transform.parent.gameObject;

                        gameObject.layer = LayerMask.NameToLayer("BeRead");

                        ShowLine.IsResUse = true;

                        transform.position = other.transform.position + new Vector3(0, 0, 0);

                        MoCaToMeiTiao = true;
                    }
                }
            }
        }
    }
}
