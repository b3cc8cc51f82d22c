using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts an async scene load and mirrors its progress on a fill bar, destroying itself when done.
/// </summary>
public class Loading : MonoBehaviour
{
    public Image bar;
    public string SceneName = string.Empty;
    AsyncOperation async;
    bool isAdd;

    // Use this for initialization
    void Start()
    {
        // Keeps a load that the caller has already started; an empty SceneName waits for levelName.
        if (async == null && SceneName != string.Empty)
        {
            levelName(SceneName);
        }
    }

    public void levelName(string levelName)
    {
        SceneName = levelName;
        async = Application.LoadLevelAsync(levelName);
    }

    public void levelName(int levelNo)
    {
        async = Application.LoadLevelAsync(levelNo);
    }

    // Update is called once per frame
    void Update()
    {
        if (async == null)
        {
            return;
        }
        // Unity's progress stops at 0.9 until activation, so the bar never fills while the old
        // scene is still shown.
        bar.fillAmount = async.progress;

        if (async.progress > 0.5f && !isAdd)
        {

            isAdd = true;
        }


        if (async.isDone)
        {
            Destroy(gameObject);
        }
    }
}
