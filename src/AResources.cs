using UnityEngine;

/// <summary>
/// Textures of the chosen language, under "lang" + index. As a component it puts the texture
/// named like its object on its material.
/// </summary>
public class AResources : MonoBehaviour {
	
	public void Awake(){
		GetComponent<MeshRenderer>().material.mainTexture=Load(gameObject.name);
	}
	
	public static Texture Load(string path){
		return (Texture)Resources.Load("lang"+ALanguage.getInstace().getLanguageIndex()+"/"+path);
	}
}
