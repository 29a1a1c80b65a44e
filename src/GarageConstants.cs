/*
 * Static garage state shared across scenes: a currency count, a price per upgrade, and the current
 * stats that VehicleDataInitializer applies to vehicles.
 */
using UnityEngine;

public class GarageConstants : MonoBehaviour {

	public static int vCurrency;

	public static int accelerationPrice = 150;
	public static int maxSpeedPrice = 150;
	public static int handlingPrice = 200;
	public static int brakingPrice = 200;

	public static float currentAcceleration;
	public static float currentMaxSpeed;
	public static float currentHandling;
	public static float currentBraking;
}
