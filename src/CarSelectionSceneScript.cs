using UnityEngine;

/// <summary>
/// Car selection (scene 2): the five cars bus1 … bus5. Car 1 is free; each other car is unlocked
/// when "car" + its number is 1. Choosing an unlocked car saves it and loads the level saved
/// under "level".
/// </summary>
public class CarSelectionSceneScript : MonoBehaviour {

	// cash, coins, steer, engine, carscore, fourwheeldrive of bus1 … bus5
	static int[,] cars = new int[,]{
		{     0,   0,  60,  8,  0, 0 },
		{  2500,   0,  70, 10, 20, 0 },
		{  6000, 200,  80, 12, 40, 1 },
		{ 12000, 500,  90, 14, 60, 1 },
		{ 20000, 900, 100, 16, 80, 1 } };

	static bool isUnlocked(int car){
		return car == 1 || PlayerPrefs.GetInt("car"+car, 0) == 1;
	}

	static void saveCar(string prefix, int car){
		PlayerPrefs.SetString(prefix+"selected_car", "bus"+car);
		PlayerPrefs.SetInt(prefix+"steer", cars[car-1,2]);
		PlayerPrefs.SetInt(prefix+"engine", cars[car-1,3]);
		PlayerPrefs.SetInt(prefix+"carscore", cars[car-1,4]);
		PlayerPrefs.SetInt(prefix+"fourwheeldrive", cars[car-1,5]);
		PlayerPrefs.Save();
	}

	void OnGUI(){
		for (int car = 1; car <= cars.GetLength(0); car++){
			Rect rect = new Rect(Utils.getX(30f + (car-1)*150f), Utils.getY(200f), Utils.getX(130f), Utils.getY(60f));
			if (!isUnlocked(car)){
				GUI.Label(rect, "bus"+car+": "+cars[car-1,0]+" cash, "+cars[car-1,1]+" coins");
			}else if (GUI.Button(rect, "bus"+car)){
				saveCar("", car);
				Application.LoadLevel(PlayerPrefs.GetInt("level"));
			}
		}
	}

	/// <summary>
	/// The name of the first locked car that the cash and coins afford, after saving its price and
	/// details under the checkCarUnlock_ keys; string.Empty when there is none.
	/// </summary>
	public static string checkCarUnlock(int cash, int coins){
		for (int car = 2; car <= cars.GetLength(0); car++){
			if (!isUnlocked(car) && cash >= cars[car-1,0] && coins >= cars[car-1,1]){
				PlayerPrefs.SetString("checkCarUnlock_Name", "bus"+car);
				PlayerPrefs.SetInt("checkCarUnlock_Cash", cars[car-1,0]);
				PlayerPrefs.SetInt("checkCarUnlock_Coins", cars[car-1,1]);
				PlayerPrefs.SetInt("checkCarUnlock_car", car);
				saveCar("checkCarUnlock_", car);
				return "bus"+car;
			}
		}
		return string.Empty;
	}
}
