using UnityEngine;

/// <summary>
/// Starts its mission when the player walks in: the trigger turns off until the mission ends, and
/// the objective panel types the mission's text.
/// </summary>
public class checkPoint : MonoBehaviour
{
    public int levelObjNo;
    public LevelManager.LevelState missionState;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            GetComponent<BoxCollider>().enabled = false;
            LevelManager._levelManager.levelObjNo = levelObjNo;
            LevelManager._levelManager.levelState = missionState;
            LevelManager._levelManager.ObjectivePanel.SetActive(true);
            LevelManager._levelManager.CoroutinePlay();
        }
    }
}
