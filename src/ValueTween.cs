/*
 * Linearly interpolates a float over real time through one shared instance: startTween stores the
 * start value, the range and the start time, and getValue works out the current value on each
 * call, holding the end value once the duration has passed.
 */
using UnityEngine;

	public sealed class ValueTween {
		
		private float valueStart;
		private float valueInterval;
		private float value;
		
		private float timeStart;
		private float timeInterval;
		
		private ValueTween(){
		
		}
		
		private static ValueTween instance = new ValueTween();
		
		public static ValueTween Instance{
			get{
				return instance;
			}
		}
		
		public void startTween(float _startValue, float _endValue, float _time){

			valueStart = _startValue;
			valueInterval = _endValue-_startValue;

			timeStart = Time.realtimeSinceStartup;
			timeInterval = _time;
		}
		
		public float getValue(){
			
			if(Time.realtimeSinceStartup > timeStart + timeInterval)
				return (valueStart + valueInterval);
			
			// For example, with start 0, end 10 and time 2, one second in gives 0 + 10*1/2 = 5.
			return (valueStart + valueInterval*(Time.realtimeSinceStartup-timeStart)/timeInterval);
		}
	}
