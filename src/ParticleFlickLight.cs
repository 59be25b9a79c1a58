/*
 * Flickers a light by ping-ponging its intensity between 1 and 1.35, with each cycle taking 0.25s
 * at flickMult 8.
 */
using UnityEngine;

public class ParticleFlickLight : MonoBehaviour
{
    public Light partivleFlick;
    public float ttime;
    public float flickMult = 8f;

    void Update()
    {
        this.ttime = Mathf.PingPong(Time.time * this.flickMult, 1f);
        this.partivleFlick.intensity = Mathf.Lerp(1f, 1.35f, this.ttime);
    }
}
