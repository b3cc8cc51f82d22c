/*
 * Deals one point of damage to any Player-tagged object that collides with this one, then plays a
 * punch sound through the SoundController found at start.
 */
using UnityEngine;

public class DamageManger : MonoBehaviour {
    float dmgAmount;
    private SoundController sC;

	// Use this for initialization
	void Start () {
        sC = FindObjectOfType<SoundController>();
	}
	
	// Update is called once per frame
	void Update () {
	}


    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag.Equals("Player"))
        {
            // The Player-tagged object is expected to carry a PlayerDamage component.
            col.gameObject.GetComponent<PlayerDamage>().Damage(1f);
            // Without a SoundController in the scene, damage still applies silently.
            if (sC != null)
            {
                sC.PunchHitSound();
            }
        }
    }
}
