// Does the engine's part: loads the scene's DataManager and starts it, then uses it as the game's scripts do.
using System;
using System.Reflection;

// The engine fills the component's serializable public fields, then calls its Start
DataManager dataManager = new DataManager();
dataManager.curCarUpgrade = new CarUpgradeData();
typeof(DataManager).GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dataManager, null);
Console.WriteLine("Kept across scene loads: " + UnityEngine.Object.keptObjects.Contains(dataManager));

dataManager.Load();
DataManager.SaveGameCount(DataManager.LoadGameCount() + 1);
Console.WriteLine("Game count: " + DataManager.LoadGameCount() + ", coins: " + DataManager.LoadPlayerCoin() + ", high score: " + DataManager.LoadHighScore());

CarUpgradeData upgrade = dataManager.curCarUpgrade;
Console.WriteLine("Engine level " + upgrade.engineLevel + ": " + DataManager.engineVal[upgrade.engineLevel]);
Console.WriteLine("Suspension level " + upgrade.suspensionLevel + ": " + DataManager.suspensionVal[upgrade.suspensionLevel] + ", " + DataManager.suspensionFVal[upgrade.suspensionLevel]);
Console.WriteLine("Tire level " + upgrade.tireLevel + ": " + DataManager.tireVal[upgrade.tireLevel]);
Console.WriteLine("Air control level " + upgrade.airControlLevel + ": " + DataManager.airControlVal[upgrade.airControlLevel]);
dataManager.Save(upgrade);
Console.WriteLine("Data in " + UnityEngine.Application.persistentDataPath);
