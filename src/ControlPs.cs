/*
 * Starts or stops the attached particle system whenever the OnOff flag changes, checked each
 * frame.
 */
using UnityEngine;

public class ControlPs : MonoBehaviour {

    ParticleSystem ps;
    ParticleSystem.MainModule main;

    public bool OnOff;
    private bool nowState;
    void Start()
    {
        ps = GetComponent<ParticleSystem>();
        main = ps.main;
    }

    void Update()
    {
        // nowState starts false, so only a change of OnOff calls Play or Stop.
        if (nowState != OnOff)
        {
            nowState = OnOff;
            if (OnOff)
            {
                ps.Play();
            }
            else
            {
                ps.Stop();
            }
        }
    }
}
