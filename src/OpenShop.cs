/*
 * Opens the shop web page in a browser when clicked.
 */
using UnityEngine;

public class OpenShop : MonoBehaviour {

	void OnMouseUp()
	{
		Application.OpenURL("http://www.store.example/shop/");
	}
}
