/*
 * Static easing functions in the (t, b, c, d) form: elapsed time t over duration d maps to a value
 * starting at b and changing by c, so t = 0 gives b and t = d gives b + c for these curves.
 */
using UnityEngine;

public class Tween : MonoBehaviour {
	void Start () {
	
	}
    public static float easeInOutQuad (float t,float b,float c,float d) {
		// Example: d=2, t=1 scales t to 1, which fails the test; t becomes 0 and the result is b +
		// c/2.
		if ((t/=d/2f) < 1f) return c/2*t*t + b;
            t--;
            return -c/2 * (t*(t-2) - 1) + b;		
    }
    
    public static float easeOutBounce (float t,float b , float c, float d)
    {
        
       if ((t/=d)  < (1/2.75f)){
            return c*(7.5625f*t*t) + b;
        } else if (t < (2/2.75f)) {
            return c*(7.5625f*(t-=(1.5f/2.75f))*t + .75f) + b;
        } else if (t < (2.5f/2.75f)) {
            return c*(7.5625f*(t-=(2.25f/2.75f))*t + .9375f) + b;
        } else {
            return c*(7.5625f*(t-=(2.625f/2.75f))*t + .984375f) + b;
        }
    }
    public static float easeInStrong(float t,float b , float c, float d)
    {
    	t /= d;
        return c*t*t*t*t*t + b;        
    }


    public static float easeOutStrong (float t,float b , float c, float d)
    {
    	t = t/d - 1;
        return  c*(t*t*t*t*t + 1) + b;
    }
	public static float easeInRegular (float t,float b , float c, float d)
	{
        t /= d;
		return c*t*t + b;
	}
	
	public static float easeOutRegular (float t,float b , float c, float d)
	{
        t /= d;
		return -c*t*(t-2)+b;
	}
	
	public static float easeInOutRegular (float t,float b , float c, float d)
	{
		if ((t/=d/2f) < 1) return c/2*t*t + b;
		t--;
		return -c/2*(t*(t-2) - 1) + b;
	}
	
	public static float easeInBack (float t,float b , float c, float d)
	{
		// With s at 0 the back curve reduces to c*t^3 + b, with no overshoot.
		float s = 0;
		t /= d;
		return c*t*t*((s+1)*t - s) + b;

	}
	
	public static float easeOutBack (float t,float b , float c, float d)
	{
		float s = 0;
		t = t/d - 1;
		return c*(t*t*((s+1)*t + s) + 1) + b;
	}
}
