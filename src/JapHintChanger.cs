/*
 * Replaces a hint's text display with a textured quad, only when Japanese is on. Start strips the
 * MeshRenderer and ChangeText from the first child, centres it and destroys its children. It then
 * instantiates hintHolder_prefab under that child, scales it, gives its child renderer hint_Tex
 * and leaves that renderer disabled.
 */
using UnityEngine;

public class JapHintChanger : MonoBehaviour {
	public Texture2D hint_Tex ;
	public GameObject hintHolder_prefab ;

	void Start () {

		// Returns before changing anything unless a SettingsHandler instance exists and isJAP is
		// set.
		if(SettingsHandler.instance == null || !SettingsHandler.instance.isJAP)
			return ;


		GameObject infoContainer = transform.GetChild(0).gameObject ;
		Destroy(infoContainer.GetComponent(typeof(MeshRenderer))) ;
		Destroy(infoContainer.GetComponent(typeof(ChangeText))) ;

		infoContainer.transform.localPosition = Vector3.zero ;

		//remove children
		for(int i = 0 ; i < infoContainer.transform.GetChildCount() ; i++){
			Destroy(infoContainer.transform.GetChild(i).gameObject) ;
		}



		GameObject hintHolder = (GameObject)Instantiate(hintHolder_prefab, infoContainer.transform.position,
		                                              Quaternion.AngleAxis(180,Vector3.up)) ;

		hintHolder.transform.parent = infoContainer.transform ;
		hintHolder.transform.localScale = new Vector3(3.5f, 3.5f, 1) ;
		hintHolder.transform.localPosition = new Vector3(0, 0, 0) ;


		MeshRenderer hintRenderer = (MeshRenderer)hintHolder.GetComponentInChildren(typeof(MeshRenderer)) ;
			
		hintRenderer.gameObject.transform.localRotation = Quaternion.AngleAxis(0,Vector3.right) ;
		hintRenderer.gameObject.transform.localRotation = Quaternion.AngleAxis(180,Vector3.up) ;
		hintRenderer.material.SetTexture("_MainTex", hint_Tex) ;
		hintRenderer.gameObject.renderer.enabled = false ;





	}
}
