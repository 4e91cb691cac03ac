/*
 * Empty marker component that SlideShowScript looks up to find its slides.
 */
using UnityEngine;

public class Slide : MonoBehaviour 
{
	
}
