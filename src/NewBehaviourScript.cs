/*
 * An InputHandler subclass holding several handlers and a current one; its Start is empty.
 */
using UnityEngine;

public class NewBehaviourScript: InputHandler {
	
	public InputHandler[] inputHandlers ;
	public InputHandler currentInputHandler ;

	void Start () {
	
	}
	

}
