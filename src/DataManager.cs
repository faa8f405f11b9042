/*
 * Stores player progress: game count, high score and coins go to PlayerPrefs through static load
 * and save pairs, while car upgrade state is a CarUpgradeData object serialized to a file in the
 * persistent data path. Save keeps the given object in curCarUpgrade before writing it, and Load
 * fills the same field from the file when it exists. Load uses a nested binder that limits which
 * types the file may contain. Static six-entry tables hold costs and car values.
 */
using UnityEngine;

public class DataManager : MonoBehaviour {

	public CarUpgradeData curCarUpgrade;

	public static string keyPrefGameCount = "GameCount";
	public static string keyPrefPlayerCoin = "PlayerCoin";
	public static string keyPrefHighScore = "HighScore";
	public static int pointCoin = 10;
	public static string unityAdsId = "YOUR_UNITY_ADS_GAME_ID";
    public static string unityDefaultZone = "defaultZone";
    public static string unityRewardZoneId = "rewardedVideoZone";

	/// <summary>
	/// All six tables have six entries, so 0 to 5 is the index range they share; the first cost is
	/// 0.
	/// </summary>
	public static int[] costUpgrade = new int[]{0, 1000, 2500, 5000, 10000, 20000};
	public static float[] engineVal = new float[]{30, 35, 40, 45, 50, 53};
	public static float[] suspensionVal = new float[]{500, 600, 700, 800, 900, 1000};
	public static float[] suspensionFVal = new float[]{500, 1000, 2000, 3000, 4000, 5000};
	public static float[] tireVal = new float[]{5, 6, 7, 8, 9, 10};
	public static float[] airControlVal = new float[]{10, 20, 30, 40, 50, 60};
	
	/// <summary>
	/// Keeping this object across scene loads also keeps curCarUpgrade.
	/// </summary>
	void Start(){
		// Save from destroy
		DontDestroyOnLoad(this);
	}
	
	// Game Count
	public static int LoadGameCount(){
		// GetInt returns 0 for a key never set, so a fresh install reads 0.
		return PlayerPrefs.GetInt(keyPrefGameCount);
	}
	
	public static void SaveGameCount(int num){
		PlayerPrefs.SetInt(keyPrefGameCount, num);
	}
	
	// Highscore
	public static int LoadHighScore(){
		return PlayerPrefs.GetInt(keyPrefHighScore);
	}
	
	public static void SaveHighScore(int score){
		PlayerPrefs.SetInt(keyPrefHighScore, score);
	}
	
	// PlayerCoin
	public static int LoadPlayerCoin(){
		return PlayerPrefs.GetInt(keyPrefPlayerCoin);
	}
	
	public static void SavePlayerCoin(int coin){
		PlayerPrefs.SetInt(keyPrefPlayerCoin, coin);
	}
	
	// Save data upgrade
	public void Save(CarUpgradeData newData){
		System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf =
			new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
		System.IO.FileStream file =
			System.IO.File.Create(Application.persistentDataPath + "/upgradeInfo.dat");
		
		// File.Create has already emptied any earlier file, and this field changes even if
		// Serialize then throws.
		curCarUpgrade = newData;
		
		// The file is closed even when the write fails
		try{
			bf.Serialize(file, newData);
		}finally{
			file.Close();
		}
	}
	
	// Load Upgrade Level
	public void Load(){
		// With no file, curCarUpgrade keeps its current value.
		if(System.IO.File.Exists(Application.persistentDataPath + "/upgradeInfo.dat")){
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf =
				new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			bf.Binder = new UpgradeDataBinder();
			System.IO.FileStream file =
				System.IO.File.Open(Application.persistentDataPath + "/upgradeInfo.dat", System.IO.FileMode.Open);
			// The file is closed even when the binder refuses it
			try{
				curCarUpgrade = (CarUpgradeData)bf.Deserialize(file);
			}finally{
				file.Close();
			}
		}
	}

	// Only lets the upgrade data and plain value types be read back from the file
	private class UpgradeDataBinder : System.Runtime.Serialization.SerializationBinder {
		public override System.Type BindToType(string assemblyName, string typeName){
			System.Reflection.Assembly gameAssembly = typeof(CarUpgradeData).Assembly;
			// The assemblyName argument is not used; the type is looked up in the game assembly
			// first, then with Type.GetType.
			System.Type type = gameAssembly.GetType(typeName);
			if(type == null){
				type = System.Type.GetType(typeName);
			}
			if(type != null && IsAllowed(type, gameAssembly)){
				return type;
			}
			throw new System.Runtime.Serialization.SerializationException("Unexpected type in upgrade data: " + typeName);
		}

		/// <summary>
		/// Arrays are judged by element type, so float[] passes because Single is primitive.
		/// </summary>
		private static bool IsAllowed(System.Type type, System.Reflection.Assembly gameAssembly){
			if(type.IsArray){
				return IsAllowed(type.GetElementType(), gameAssembly);
			}
			return type.Assembly == gameAssembly || type.IsPrimitive || type.IsEnum || type == typeof(string);
		}
	}
}
