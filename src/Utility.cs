/*
 * Simplifies a polyline with the Douglas-Peucker method: the two end indices are kept, the
 * recursive helper adds each segment's farthest interior point while it lies beyond the tolerance,
 * and the kept indices are sorted back into path order. Distances use x and y only.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Utility
{	
	public static ArrayList DouglasPeuckerReductionAL(ArrayList Points,double Tolerance)
	{
		// Throws if any element is not a Vector3.
		Vector3[] vertices = (Vector3[]) Points.ToArray(typeof(Vector3));
		List<Vector3> Points_ = new List<Vector3>(vertices);
		Points_ =  DouglasPeuckerReduction(Points_, Tolerance);
		return new ArrayList(Points_);	
	}
	
	public static List<Vector3> DouglasPeuckerReduction(List<Vector3> Points, double Tolerance)
	{		
	  // Two or fewer points can't be reduced, and the same list is returned.
	  if (Points == null || Points.Count < 3) {
		return Points;
	  }
	
	  var firstPoint = 0;
	  var lastPoint = Points.Count - 1;
	  var pointIndexsToKeep = new List<int>();
	
	  pointIndexsToKeep.Add(firstPoint);
	  pointIndexsToKeep.Add(lastPoint);
	  
	  // Trailing points equal to the first are skipped so the outer segment has distinct ends, but
	  // the original last index stays kept.
	  while (lastPoint > firstPoint && Points[firstPoint].Equals(Points[lastPoint])) {
		lastPoint--;
	  }
	  
	  DouglasPeuckerReduction(Points, firstPoint, lastPoint, Tolerance, ref pointIndexsToKeep);
	
	  var returnPoints = new List<Vector3>();
	  // Recursion adds indices depth-first, so sorting restores path order.
	  pointIndexsToKeep.Sort();
	  foreach (var index in pointIndexsToKeep)
	  {
	    returnPoints.Add(Points[index]);
	  }
	   
	  return returnPoints;
	}
	

	static void DouglasPeuckerReduction(List<Vector3>
	points, int firstPoint, int lastPoint, double tolerance,
	ref List<int> pointIndexsToKeep)
	{
	  double maxDistance = 0;
	  int indexFarthest = 0;
	
	  for (int index = firstPoint; index < lastPoint; index++)
	  {
	    double distance = PerpendicularDistance
	        (points[firstPoint], points[lastPoint], points[index]);
	    if (distance > maxDistance)
	    {
	      maxDistance = distance;
	      indexFarthest = index;
	    }
	  }

	  // The first point's distance is 0, so a chosen index always lies strictly inside the
	  // segment; indexFarthest left at 0 means no point was farther than 0.
	  if (maxDistance > tolerance && indexFarthest != 0)
	  {
	    pointIndexsToKeep.Add(indexFarthest);
	
	    DouglasPeuckerReduction(points, firstPoint, 
	    indexFarthest, tolerance, ref pointIndexsToKeep);
	    DouglasPeuckerReduction(points, indexFarthest,     
	    lastPoint, tolerance, ref pointIndexsToKeep);
	  }
	}
	/// <summary>
	/// Vector3 arguments lose z here. Example: ends (0,0) and (4,0), point (2,3): area 6, base 4,
	/// height 6/4*2 = 3.
	/// </summary>
	public static double PerpendicularDistance(Vector2 Point1, Vector2 Point2, Vector2 Point)
	{
		//Area = |(1/2)(x1y2 + x2y3 + x3y1 - x2y1 - x3y2 - x1y3)|   *Area of triangle
		//Base = sqrt((x1-x2)²+(y1-y2)²)                            *Base of Triangle*
		//Area = .5*Base*H                                          *Solve for height
		//Height = Area/.5/Base
	
		double area = Mathf.Abs(.5f * (Point1.x * Point2.y + Point2.x *
		Point.y + Point.x * Point1.y - Point2.x * Point1.y - Point.x *
		Point2.y - Point1.x * Point.y));
		double bottom = Mathf.Sqrt(Mathf.Pow(Point1.x - Point2.x, 2) +
		Mathf.Pow(Point1.y - Point2.y, 2));
		double height = area / bottom * 2;
				
		return height;
	}
}
