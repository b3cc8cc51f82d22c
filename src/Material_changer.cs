/*
 * Applies matList[index] to every renderer in MateriaList, so all of them share the chosen
 * material; index must be within matList.
 */
using UnityEngine;

public class Material_changer : MonoBehaviour 
{
	public MeshRenderer[] MateriaList;
	public Material[] matList;

	public void MaterialTexturesChange(int index)
	{
		for (int i=0;i<MateriaList.Length;i++) 
		{
			MateriaList[i].GetComponent<MeshRenderer>().material=matList[index];
		}
	}
}
