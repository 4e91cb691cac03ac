/*
 * LineHandler collects points in order and returns them as an array; ForceTrough only calls Push.
 */
using UnityEngine;
using System.Collections;

public class LineHandler {
	
	ArrayList points;
	
	public  LineHandler () {
		points = new ArrayList();
	}
	public void Reset()
	{
		points = new ArrayList();
	}
	public void Push(Vector3 point)
	{
		points.Add(point);
	}
	public void ForceTrough(Vector3 point)
	{
		Push(point);
		
		
	}
	public Vector3[] GetPath()
	{
		return (Vector3[])points.ToArray(typeof(Vector3));
	}
}
