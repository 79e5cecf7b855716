/*
 * Each physics step, sets opposite anti-roll forces on two wheels from their compression
 * difference times the coefficient.
 */
using UnityEngine;

public class TSAntiRollBar : MonoBehaviour {
	public TSSimpleCar_Wheel wheel1;
	public TSSimpleCar_Wheel wheel2;
	public float coefficient = 6000;
	
	void FixedUpdate () {
		//calculate
		float antiroll = (wheel1.compression - wheel2.compression) * coefficient;
		wheel1.AntiRollBarForce = antiroll;
		// Example: wheel1 compressed 0.1 more gives 600 here and -600 on wheel2.
		wheel2.AntiRollBarForce = -antiroll;
	}
}
