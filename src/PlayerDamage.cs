using UnityEngine;

/// <summary>
/// The player's health; the first time it reaches 0 the player dies and the killed panel shows.
/// </summary>
public class PlayerDamage : MonoBehaviour
{
    public float playerHealth = 100;
    public Animator anim;
    public bool isDied;

    public void Damage(float amount)
    {
        playerHealth -= amount;
        if (playerHealth <= 0 && !isDied)
        {
            isDied = true;
            anim.SetInteger("Player", 1);
            LevelManager._levelManager.playerKilledObj.SetActive(true);
        }
    }
}
