// The car's upgrade levels, each an index 0 to 5 into DataManager's tables
[System.Serializable]
public class CarUpgradeData {
	public int engineLevel;
	public int suspensionLevel;
	public int tireLevel;
	public int airControlLevel;
}
