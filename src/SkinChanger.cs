/*
 * On start, puts one of three skin materials on this object's SkinnedMeshRenderer, chosen by the
 * saved Owned index, but only when the matching Turtle_n key reads Purchased.
 */
using UnityEngine;


public class SkinChanger : MonoBehaviour
{
    public Material[] skinMaterial;

    void Start()
    {
        SetSelectedSkin();
    }

    void SetSelectedSkin()
    {
        // Each check pairs an ownership key with the Owned index. With no match, for example Owned
        // 1 while Turtle_2 is unset, the renderer keeps its current material.
        if (PlayerPrefs.GetString("Turtle_1") == "Purchased" && PlayerPrefs.GetInt("Owned", 0) == 0)
        {
            gameObject.GetComponent<SkinnedMeshRenderer>().material = skinMaterial[0];
            print("Purchase" + PlayerPrefs.GetString("Turtle_1"));
        }
        if (PlayerPrefs.GetString("Turtle_2") == "Purchased" && PlayerPrefs.GetInt("Owned", 0) == 1)
        {
            gameObject.GetComponent<SkinnedMeshRenderer>().material = skinMaterial[1];
            print("Purchase" + PlayerPrefs.GetString("Turtle_2"));
        }
        if (PlayerPrefs.GetString("Turtle_3") == "Purchased" && PlayerPrefs.GetInt("Owned", 0) == 2)
        {
            gameObject.GetComponent<SkinnedMeshRenderer>().material = skinMaterial[2];
            print("Purchase" + PlayerPrefs.GetString("Turtle_3"));
        }

    }
    // Update is called once per frame
    void Update()
    {

    }
}
