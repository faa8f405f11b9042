/*
 * Tests DataManager's saving and loading, each test in a fresh data folder. They cover the prefs
 * counters, upgrade levels written to a file and read back, Start keeping the component across
 * scene loads, and how Load handles a missing file or a file holding other serialized types.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class DataManagerTests {

	/// <summary>
	/// xUnit builds a new instance for every test, so this runs before each one; without it, saved
	/// files from one test would make another's zero reads fail.
	/// </summary>
	public DataManagerTests(){
		// Each test has a data folder of its own
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
	}

	[Fact]
	public void StartKeepsComponentAcrossSceneLoads(){
		DataManager dataManager = new DataManager();
		// Start is non-public, so reflection calls it as the engine does.
		typeof(DataManager).GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dataManager, null);
		Assert.Contains(dataManager, UnityEngine.Object.keptObjects);
	}

	[Fact]
	public void PrefsReadZeroThenLoadBackUnderOwnKey(){
		// The new folder has no prefs file yet, so every key reads 0.
		Assert.Equal(0, DataManager.LoadGameCount());
		Assert.Equal(0, DataManager.LoadPlayerCoin());
		Assert.Equal(0, DataManager.LoadHighScore());
		DataManager.SaveGameCount(3);
		DataManager.SavePlayerCoin(250);
		DataManager.SaveHighScore(1200);
		Assert.Equal(3, DataManager.LoadGameCount());
		Assert.Equal(250, DataManager.LoadPlayerCoin());
		Assert.Equal(1200, DataManager.LoadHighScore());
	}

	[Fact]
	public void UpgradeLevelsLoadBackIntoAnotherManager(){
		// A separate manager saves, so the levels can only reach the second one through the file.
		new DataManager().Save(new CarUpgradeData{engineLevel = 1, suspensionLevel = 2, tireLevel = 3, airControlLevel = 4});
		DataManager dataManager = new DataManager();
		dataManager.Load();
		CarUpgradeData loaded = dataManager.curCarUpgrade;
		Assert.Equal(new int[]{1, 2, 3, 4}, new int[]{loaded.engineLevel, loaded.suspensionLevel, loaded.tireLevel, loaded.airControlLevel});
	}

	[Fact]
	public void LoadWithNoFileKeepsLevels(){
		DataManager dataManager = new DataManager();
		CarUpgradeData upgrade = new CarUpgradeData();
		dataManager.curCarUpgrade = upgrade;
		// With no upgrade file in the new folder, Load must keep the existing object.
		dataManager.Load();
		Assert.Same(upgrade, dataManager.curCarUpgrade);
	}

	[Fact]
	public void LoadRefusesForeignTypesAndSaveStillWorks(){
		// Each object written here must make Load throw without replacing curCarUpgrade, and the
		// Save that follows must overwrite the file so that Load works again.
		foreach(object foreign in new object[]{new Version(1, 2), new Version[0][]}){
			using(FileStream file = File.Create(Application.persistentDataPath + "/upgradeInfo.dat")){
				new BinaryFormatter().Serialize(file, foreign);
			}
			DataManager dataManager = new DataManager();
			CarUpgradeData upgrade = new CarUpgradeData();
			dataManager.curCarUpgrade = upgrade;
			Assert.Throws<SerializationException>(() => dataManager.Load());
			Assert.Same(upgrade, dataManager.curCarUpgrade);
			dataManager.Save(new CarUpgradeData{tireLevel = 2});
			dataManager.Load();
			Assert.Equal(2, dataManager.curCarUpgrade.tireLevel);
		}
	}
}
