/*
 * Pickup that, once Init has supplied its collectible, reacts to a collider tagged Player by
 * playing a sound, reporting the collectible as completed to PointsManager, and destroying itself.
 */
using UnityEngine;

public class CollectibleController : MonoBehaviour
{
    private Collectible collectible;
    public void Init(Collectible coll) 
    {
        collectible = coll;
    }


    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            Singleton<AudioController>.Instance.PlayOneShotSound("collectible");
            Singleton<PointsManager>.Instance.CompleteCollectibleChallenge(collectible);
            Destroy(gameObject);
        }
    }
}
